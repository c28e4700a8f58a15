/*
 * One page selector in the reader: SetPageNumber stores the reader and the page and shows the
 * number, Activate toggles the hex highlight, and a click asks the reader to show that page's
 * ayats.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PageButton : MonoBehaviour
{
    public TextMeshProUGUI pageNumberT;
    public Image hex;

    ReaderManager reader;
    int pageNumber;

    public void SetPageNumber(ReaderManager reader, int pageNumber)
    {
        this.reader = reader;
        this.pageNumber = pageNumber;
        pageNumberT.SetText(pageNumber.ToString());
    }

    public void Activate(bool active)
    {
        hex.enabled = active;
    }

    public void ChangePage()
    {
        reader.ShowAyats(pageNumber);
    }
}
