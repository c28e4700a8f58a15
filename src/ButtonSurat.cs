/*
 * A surat list entry: SetButton stores the manager and ID, and a click asks the manager to load
 * every ayat of that surat.
 */
using TMPro;
using UnityEngine;

public class ButtonSurat : MonoBehaviour
{
    public int suratID;
    public TextMeshProUGUI displayTextT;

    ReaderManager manager;

    public void SetButton(ReaderManager manager, int suratID, string displayText)
    {
        this.manager = manager;
        displayTextT.SetText(displayText);
        this.suratID = suratID;
    }

    public void PlaySurat()
    {
        manager.LoadAllAyat(suratID);
    }
}
