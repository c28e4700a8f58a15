/*
 * Runs one quiz round over a single surah. Start loads the save data and the surah's ayat from
 * streaming assets, sets up the HUD and health, and shows the first question. Update counts the
 * timer down and calls Choose(-1) when it runs out. Choose scores the answer and starts
 * NextQuestion, which waits a second and then either asks about the next ayat or, once health or
 * ayat run out, saves a better star count and shows the result. The static suratID is read in
 * Start as a 1-based index into the surah list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuizManager : MonoBehaviour
{
    public class Choice { public string arab; }

    public static int suratID = 1;

    public SaveManager saver;
    public HUDManager hud;
    public BackgroundManager background;
    public DownloadManager downloadManager;
    public float timeLimit = 10;

    SuratName suratName;
    Surat surat;
    int current, health, correct, rightChoice;
    float timeLeft;

    void Start ()
    {
        BetterStreamingAssets.Initialize();
        saver.LoadGameData();
        suratName = Surat.GetAllSuratName()[suratID - 1];
        surat = Surat.LoadSurat("Quran XML/" + suratName.filename);
        background.ActivateBackground(suratID);
        hud.SetSurat(suratName.name);
        hud.Transition(true);
        health = hud.healthsAnim.Length;
        ShowQuestion();
    }

    void ShowQuestion ()
    {
        hud.SetAyat((current + 1).ToString());
        // These are the indices of the other ayat in random order; the current one is left out
        // here so that it appears only once after the insert below.
        List<int> ayats = Enumerable.Range(0, surat.ayats.Length).Where(i => i != current).OrderBy(i => Random.Range(0, 1000)).ToList();
        int count = Mathf.Min(hud.choicesGO.Length, surat.ayats.Length);
        // The answer's slot is drawn below count, so it is never cut off by Take. For example,
        // with 7 ayat and 4 buttons, count is 4 and rightChoice is 0 to 3.
        rightChoice = Random.Range(0, count);
        ayats.Insert(rightChoice, current);
        hud.ShowChoices(ayats.Take(count).Select(i => new Choice { arab = surat.ayats[i].arab }).ToArray());
        hud.ShowPlayAudio();
        timeLeft = timeLimit;
    }

    void Update ()
    {
        // A timeLeft of zero or less means no question is open, so the bar stops between questions
        // and after an answer.
        if (timeLeft <= 0)
            return;
        timeLeft -= Time.deltaTime;
        hud.ResizeTimerBar(timeLeft / timeLimit);
        if (timeLeft <= 0)
            Choose(-1);
    }

    public void Choose (int id)
    {
        bool right = id == rightChoice;
        // Zeroing timeLeft keeps Update from timing out a question that has already been answered.
        timeLeft = 0;
        hud.HideChoices(id, right);
        if (right)
        {
            correct++;
            SoundManager.Instance.PlaySFX(0);
        }
        else
        {
            hud.UpdateHealth(--health);
            hud.Bleed();
            SoundManager.Instance.PlaySFX(1);
        }
        hud.UpdateAccuracy(correct, surat.ayats.Length);
        StartCoroutine(NextQuestion());
    }

    IEnumerator NextQuestion ()
    {
        yield return new WaitForSeconds(1);
        // Because of the short-circuit, current only advances while health remains.
        if (health > 0 && ++current < surat.ayats.Length)
        {
            ShowQuestion();
            yield break;
        }

        SuratData data = saver.currentData.suratDatas[suratID - 1];
        // Example: 3 of 4 correct gives 75 / 20 = 3.75, which truncates to 3 stars, and all
        // correct gives 5. The save is written only when the new count beats the old one.
        int star = (int)((float)correct / surat.ayats.Length * 100 / 20);
        if (star > data.star)
        {
            data.star = star;
            saver.SaveGameData();
        }
        hud.ShowResult();
    }

    public void PlayAudio ()
    {
        if (!SoundManager.Instance.PlayAyat(suratID.ToString("D3"), current))
            hud.ShowDownloadDialogue(true, suratName.name);
    }

    public void DownloadAudio ()
    {
        hud.ShowDownloadDialogue(false);
        downloadManager.DownloadAudioSurat(suratID.ToString("D3"), surat);
    }

    public void LoadScene (string scene)
    {
        SceneManager.LoadScene(scene);
    }
}
