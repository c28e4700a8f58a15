/*
 * Shows one button per surat and, for the chosen surat, either hands off to the Game scene or
 * builds its page buttons and the ayat buttons of one page. Start reads the surat names,
 * LoadAllAyat loads a surat and splits it into pages, and ShowAyats fills the ayat list for one
 * page. PlayAyat then asks SoundManager for the ayat's audio, using the three-digit surat id saved
 * by LoadAllAyat.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReaderManager : MonoBehaviour
{
    public ButtonSurat buttonSuratPrefab;
    public ButtonAyat buttonAyatPrefab;
    public PageButton pageButtonPrefab;
    public Transform suratList, ayatList, pageList;
    public int ayatPerPage = 5;

    SuratName[] names;
    Surat surat;
    string suratFileID;

    void Start ()
    {
        // BetterStreamingAssets is initialized before Surat reads the name list through it.
        BetterStreamingAssets.Initialize();
        names = Surat.GetAllSuratName();
        for (int i = 0; i < names.Length; i++)
        {
            // Buttons get 1-based ids, which is why LoadAllAyat looks up names[suratID - 1].
            Instantiate(buttonSuratPrefab, suratList).SetButton(this, i + 1, (i + 1) + ". " + names[i].name);
        }
    }

    public void LoadAllAyat (int suratID)
    {
        // In game mode the surat is passed through the static QuizManager.suratID, and nothing is
        // loaded here.
        if (MainMenuManager.playMode == MainMenuManager.PlayMode.Game)
        {
            QuizManager.suratID = suratID;
            SceneManager.LoadScene("Game");
            return;
        }

        surat = Surat.LoadSurat("Quran XML/" + names[suratID - 1].filename);
        // Three digits with leading zeros, so surat 2 gives "002".
        suratFileID = suratID.ToString("D3");
        foreach (Transform child in pageList)
        {
            Destroy(child.gameObject);
        }
        // The page count rounds up: with 7 ayats at 5 per page, i = 0 and i = 1 pass, since 0 and
        // 5 are below 7, and i = 2 stops at 10, giving two pages.
        for (int i = 0; i * ayatPerPage < surat.ayats.Length; i++)
        {
            PageButton button = Instantiate(pageButtonPrefab, pageList);
            button.gameObject.name = "Page " + (i + 1);
            button.SetPageNumber(this, i + 1);
        }
        ShowAyats(1);
    }

    public void ShowAyats (int page)
    {
        foreach (Transform child in ayatList)
        {
            Destroy(child.gameObject);
        }
        // Page 2 of 7 ayats runs i from 5 to 6; the second bound stops a short last page.
        for (int i = (page - 1) * ayatPerPage; i < page * ayatPerPage && i < surat.ayats.Length; i++)
        {
            ButtonAyat button = Instantiate(buttonAyatPrefab, ayatList);
            button.gameObject.name = "Ayat " + (i + 1);
            button.SetButton(this, i, surat.ayats[i].arab, surat.ayats[i].latin);
        }
        foreach (PageButton button in pageList.GetComponentsInChildren<PageButton>())
        {
            // Matches on the "Page n" names set in LoadAllAyat, so only the shown page's button is
            // activated.
            button.Activate(button.gameObject.name == "Page " + page);
        }
    }

    public void PlayAyat (int ayatID)
    {
        if (!SoundManager.Instance.PlayAyat(suratFileID, ayatID))
            Debug.Log("audio of surat " + suratFileID + " is not downloaded");
    }

    public void LoadScene (string scene)
    {
        SceneManager.LoadScene(scene);
    }
}
