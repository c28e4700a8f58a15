/*
 * Runs the main menu: on start it caps the frame rate, loads saved progress, shows the summed
 * stars of all surats and opens the transition. Buttons set the play mode, move to surat selection
 * after the closing transition, and open the about, mail, store, share and privacy pages, each
 * with a UI sound. Escape quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Networking;

public class MainMenuManager : MonoBehaviour {

    public enum PlayMode
    {
        Game,
        Read
    }

    public SaveManager saver;
    public Transition transition;
    public GameObject about;
    public TextMeshProUGUI star;

    /// <summary>
    /// Static, so the chosen mode outlives the scene change to surat selection.
    /// </summary>
    public static PlayMode playMode;

    private void Start()
    {
        // vSync is turned off so that the 30 fps target takes effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
        saver.LoadGameData();

        int totalStar = 0;
        for (int i = 0; i < saver.currentData.suratDatas.Length; i++)
        {
            totalStar += saver.currentData.suratDatas[i].star;
        }

        star.SetText(totalStar.ToString() + "/570");
        transition.DoTransition(true);

        SoundManager.Instance.PlayBGM();
    }

    public void SetGameMode (int mode)
    {
        // The int comes from UI buttons: 0 is Game and 1 is Read.
        playMode = (PlayMode)mode;
    }

    public void Play ()
    {
        SoundManager.Instance.PlayUISFX(0);
        StartCoroutine(DoPlay());
    }

    IEnumerator DoPlay ()
    {
        transition.DoTransition(false);
        // Waits one second for the closing transition before the scene loads.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Surat Selection");
    }

    public void ShowAbout (bool show)
    {
        if (show)
        {
            SoundManager.Instance.PlayUISFX(0);
        }
        else
        {
            SoundManager.Instance.PlayUISFX(1);
        }
        about.SetActive(show);
    }

    public void Contact ()
    {
        SoundManager.Instance.PlayUISFX(0);
        string email = "kontak@studiopelangi.example";
        string subject = MyEscapeURL("Saran Untuk Aplikasi Hafalan Quran");
        string body = MyEscapeURL("");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        // EscapeURL encodes spaces as "+", which mail clients can show literally, so they become
        // "%20"; for example, "a b" turns into "a%20b".
        return UnityWebRequest.EscapeURL(url).Replace("+", "%20");
    }

    public void GiveRating ()
    {
        SoundManager.Instance.PlayUISFX(0);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.StudioPelangi.HafalanQuran");
    }

    public void Share()
    {
        SoundManager.Instance.PlayUISFX(0);
        StartCoroutine(TakeSSAndShare());
    }

    IEnumerator TakeSSAndShare()
    {
        // Reading pixels after the end of the frame captures the fully rendered frame.
        yield return new WaitForEndOfFrame();

        // RGB24 has no alpha channel, so the saved PNG is opaque.
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        // To avoid memory leaks
        Destroy(ss);

        new NativeShare().AddFile(filePath)
            .SetSubject("Hafalan Quran").SetText("Unduh Hafalan Quran oleh Studio Pelangi: https://play.google.com/store/apps/details?id=com.StudioPelangi.HafalanQuran")
            .Share();
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://studiopelangi.example/privacy-policy/");
    }

    void Quit ()
    {
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Application.Quit does nothing in the Editor, where only the log line shows.
            Application.Quit();
            print ("quit");
        }
    }
}
