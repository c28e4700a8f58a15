/*
 * One verse row in the reader list: SetButton fills its Arabic, Latin and number labels and stores
 * the manager that a click later calls back.
 */
using System.Runtime.Serialization.Formatters;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RTLTMPro;

public class ButtonAyat : MonoBehaviour {

    public int ayatID;
    public RTLTextMeshPro displayTextT;
    public Text latinT;
    public TextMeshProUGUI ayatOrderT;

    ReaderManager manager;

    public void SetButton (ReaderManager manager, int ayatID, string displayText, string latinText)
    {
        this.manager = manager;
        displayTextT.text = displayText;
        this.ayatID = ayatID;
        // ayatID is zero-based, so ID 0 is labelled "1".
        ayatOrderT.SetText((ayatID + 1).ToString());
        latinT.text = latinText;
    }

    public void PlayAyat ()
    {
        // Needs SetButton to have run first, or manager is still null.
        manager.PlayAyat (ayatID);
    }
}
