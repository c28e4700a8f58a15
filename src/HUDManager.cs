/*
 * Drives the quiz screen's interface: health and star animators, the answer buttons' slide and
 * fade, the timer and accuracy readouts, pause, the download dialogue and progress bar, and the
 * end-of-game result panel. UpdateAccuracy stores the score and star count that ShowResult later
 * animates, so it must run first for the result to be current. Pausing works through the global
 * Time.timeScale, and the result sequence counts plays in the save data, offering the rating
 * prompt every tenth game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using RTLTMPro;

public class HUDManager : MonoBehaviour {

    [Header("Header")]
    public Animator[] healthsAnim;
    public TextMeshProUGUI suratT;
    public TextMeshProUGUI ayatT;

    [Header("Main")]
    public GameObject[] choicesGO;
    public RectTransform[] choicesRT;
    public RTLTextMeshPro[] choicesT;
    public Image bleed;

    [Header("Play Audio")]
    public GameObject playAudioButton;

    [Header ("Footer")]
    public Image timerBarImg;
    public Animator[] starsAnim;
    public TextMeshProUGUI accuracyT;
    public GameObject[] nilaiEffect;

    [Header ("Non Ingame")]
    public QuizManager quiz;
    public Transition transition;
    public GameObject gameOver;
    public TextMeshProUGUI scoreT;
    public GameObject[] nilaiEffectGameOver;
    public Animator[] starsAnimResult;
    public GameObject endNavButton;
    public GameObject pauseMenu;
    public GameObject rateMenu;
    public Toggle toggleReminder;

    [Header ("Download")]
    public GameObject audioButton;
    public GameObject dialogueBox;
    public TextMeshProUGUI dialogueText;
    public GameObject downloadProgress;
    public Image downloadProgressBar;

    bool paused = false;

    int currentRate;
    int currentStarCount;
    int currentScore;

    int currentRateGameOver;

    private void Start()
    {
        // Choices start fully transparent so that ShowChoices can fade them in from zero.
        for (int i = 0; i < choicesGO.Length; i++)
        {
            choicesGO[i].SetAlphaRenderers(0);
        }
    }

    public void ShowAudioButton(bool show)
    {
        audioButton.SetActive(show);
    }

    public void ShowDownloadDialogue(bool show, string suratName = "")
    {
        // The message is set even when hiding, and the surat name defaults to empty.
        dialogueText.SetText("Berkas suara tidak tersedia, unduh suara pelafalan surat " + suratName + "?");
        dialogueBox.SetActive(show);
    }

    public void ShowDownloadProgress(bool show)
    {
        downloadProgress.SetActive(show);
    }

    public void UpdateProgressBar (float amount)
    {
        downloadProgressBar.fillAmount = amount;
    }

    public void Pause()
    {
        // The paused flag makes repeat calls no-ops, so the sound and menu toggle don't fire
        // twice.
        if (paused)
            return;

        SoundManager.Instance.PlayUISFX(1);
        pauseMenu.SetActive(true);
        // A timeScale of zero freezes scaled motion and WaitForSeconds coroutines until Resume
        // restores it to 1.
        Time.timeScale = 0;
        paused = true;
    }

    public void Resume()
    {
        if (!paused)
            return;
        SoundManager.Instance.PlayUISFX(0);
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
        paused = false;
    }

    public void BackToMenu()
    {
        if (!paused)
            return;
        SoundManager.Instance.PlayUISFX(1);
        // Time.timeScale is global and survives scene loads, so it is put back to 1 here; the
        // pause menu itself is left active.
        Time.timeScale = 1;
        paused = false;
    }

    public void ShowPlayAudio ()
    {
        playAudioButton.SetActive(true);
    }
    public void Bleed()
    {
        // Alpha is forced to 1 first, so each call flashes fully before the half-second fade to
        // clear.
        bleed.color = new Color(bleed.color.r, bleed.color.g, bleed.color.b, 1);
        bleed.DOFade(0, .5f);
    }

    public void Transition(bool open)
    {
        transition.DoTransition(open);
    }

    public void ShowResult()
    {
        // Uses the values last stored by UpdateAccuracy.
        StartCoroutine(DoShowResult(currentStarCount, currentScore));
    }

    IEnumerator DoShowResult (int star, int score)
    {
        gameOver.SetActive(true);
        gameOver.GetComponent<Animator>().Play("Gameover Show");
        yield return new WaitForSeconds(.5f);

        float durations = 4;
        int cScore = 0;
        StartCoroutine(StartResultAnimation());
        // The score counts up from 0 over 4 seconds while the stars animate in parallel; each
        // frame, cScore / 30 picks the effect, so 65 selects effect 2.
        Tweener scoreTween = DOTween.To(() => cScore, x => cScore = x, score, durations);

        while (scoreTween.IsActive() && scoreTween.IsPlaying())
        {
            scoreT.SetText(cScore.ToString());
            UpdateEffectGameOver(cScore / 30);
            yield return null;
        }

        //button nav
        foreach (Transform child in endNavButton.transform)
        {
            // Buttons are made transparent before activation so they appear by fading in rather
            // than popping in.
            child.gameObject.SetAlphaRenderers(0);
        }

        endNavButton.SetActive(true);

        foreach(Transform child in endNavButton.transform)
        {
            child.gameObject.FadeCanvasRenderers(1, .5f, 0, Ease.OutQuad);
        }

        yield return new WaitForSeconds(1);

        //Check Playing Count
        int playingCount = quiz.saver.currentData.playingCount;
        // The counter wraps at 10: the tenth finished game resets it to 0 and shows the rating
        // menu unless the player chose to skip reminders. The count is saved every time.
        playingCount++;
        if (playingCount >= 10)
        {
            playingCount =  0;
            if (!quiz.saver.currentData.skipReminder)
                ShowRateMenu(true);
        }
        print("playing" + playingCount);
        quiz.saver.currentData.playingCount = playingCount;
        quiz.saver.SaveGameData();
    }

    IEnumerator StartResultAnimation ()
    {
        float delay = .8f;
        for (int i = 0; i < currentStarCount; i++)
        {
            // Checking the next state avoids restarting a star that is already moving into "Star
            // Gain"; stars appear 0.8 s apart.
            if (!starsAnimResult[i].GetNextAnimatorStateInfo(0).IsName("Star Gain"))
            {
                starsAnimResult[i].Play("Star Gain");
            }
            yield return new WaitForSeconds(delay);
        }
    }

    void ShowRateMenu (bool show)
    {
        rateMenu.SetActive(show);
    }

    public void Rate (bool yes)
    {
        if (yes)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.StudioPelangi.HafalanQuran");
        }

        // The menu closes either way, and the toggle's state is saved as the skip-reminder choice.
        ShowRateMenu(false);
        quiz.saver.currentData.skipReminder = toggleReminder.isOn;
        quiz.saver.SaveGameData();
    }

    public void ShowChoices(QuizManager.Choice[] choices)
    {
        for (int i = 0; i < choices.Length; i++)
        {
            // Entry is staggered, so with four choices the delays are 0, 0.15, 0.3 and 0.45 s.
            // Each button snaps to x = -500 and slides to -422 over 0.3 s while fading in, and the
            // arrays must hold at least choices.Length entries.
            float delay = i * .15f;
            choicesRT[i].anchoredPosition = new Vector2(-500, choicesRT[i].anchoredPosition.y);
            choicesRT[i].DOAnchorPosX(-422, .3f).SetDelay(delay);
            choicesGO[i].GetComponent<Button>().interactable = true;
            choicesGO[i].FadeCanvasRenderers(1, .3f, delay, Ease.OutQuad);
            choicesT[i].text = choices[i].arab;
        }
    }

    public void HideChoices(int id, bool correct)
    {
        for (int i = 0; i < choicesGO.Length; i++)
        {
            if (i == id)
            {
                // The picked choice lingers 0.5 s so that its child "light right" or "light
                // wrong", shown for 0.4 s, can be seen; the other choices fade at once.
                choicesGO[i].FadeCanvasRenderers(0, .15f, .5f, Ease.InQuad);
                string light = correct ? "light right" : "light wrong";
                StartCoroutine(ActivateTemporary(choicesGO[i].transform.Find(light).gameObject, .4f));
            }
            else
            {
                choicesGO[i].FadeCanvasRenderers(0, .15f, 0, Ease.InQuad);
            }
            // Every button is disabled, so no second answer can be given until ShowChoices enables
            // them again.
            choicesGO[i].GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Runs on this HUD, so the timer does not depend on the choice's own fade.
    /// </summary>
    IEnumerator ActivateTemporary(GameObject go, float duration)
    {
        go.SetActive(true);
        yield return new WaitForSeconds(duration);
        go.SetActive(false);
    }

    public void SetSurat(string surat)
    {
        suratT.SetText(surat);
    }

    public void SetAyat (string ayat)
    {
        ayatT.SetText(ayat);
    }


 
    public void ResizeTimerBar(float scaleX)
    {
        // Unity clamps Image.fillAmount to the range 0 to 1, so values outside it show an empty or
        // full bar.
        timerBarImg.fillAmount = scaleX;
    }

    public void UpdateHealth (int amount)
    {
        for (int i = 0; i < healthsAnim.Length; i++)
        {
            // The first amount icons are alive: any not in "Default" replay "Health Gain", and the
            // rest play "Health Break" once, so amount 2 of 3 breaks only the third icon.
            if (i < amount)
            {
                if (!healthsAnim[i].GetCurrentAnimatorStateInfo(0).IsName("Default"))
                {
                    healthsAnim[i].Play("Health Gain");
                }
            }
            else
            {
                if (!healthsAnim[i].GetCurrentAnimatorStateInfo(0).IsName("Health Break"))
                {
                    healthsAnim[i].Play("Health Break");
                }
            }
        }
    }

    void UpdateStar (int amount)
    {
        for (int i = 0; i < starsAnim.Length; i++)
        {
            if (i < amount)
            {
                // Same split as health, but checks the next state so that a star already heading
                // to "Star Gain" or "Star Default" isn't restarted.
                if (!starsAnim[i].GetNextAnimatorStateInfo(0).IsName("Star Gain"))
                {
                    starsAnim[i].Play("Star Gain");
                }
            }
            else
            {
                if (!starsAnim[i].GetNextAnimatorStateInfo(0).IsName("Star Default"))
                {
                    starsAnim[i].Play("Star Default");
                }
            }
        }
    }

    void UpdateEffect (int rate)
    {
        // Skips work when the rate is unchanged; because currentRate starts at 0, rate 0 on the
        // first call does nothing.
        if (currentRate == rate)
        {
            return;
        }

        currentRate = rate;
        // Rate 1 to n maps to element rate - 1; rate 0 gives -1, which turns every effect off.
        rate--;
        for (int i = 0; i < nilaiEffect.Length; i++)
        {
            if (i == rate)
            {
                if (!nilaiEffect[i].activeSelf)
                    nilaiEffect[i].SetActive(true);
            }
            else
            {
                if (nilaiEffect[i].activeSelf)
                    nilaiEffect[i].SetActive(false);
            }
        }
    }

    void UpdateEffectGameOver(int rate)
    {
        if (currentRateGameOver == rate)
        {
            return;
        }

        currentRateGameOver = rate;
        rate--;
        for (int i = 0; i < nilaiEffectGameOver.Length; i++)
        {
            if (i == rate)
            {
                if (!nilaiEffectGameOver[i].activeSelf)
                {
                    nilaiEffectGameOver[i].SetActive(true);
                }
                // A sound, 7 plus the effect's index, plays on each change to a non-zero rate.
                SoundManager.Instance.PlaySFX(7 + i);                
            }
            else
            {
                if (nilaiEffectGameOver[i].activeSelf)
                    nilaiEffectGameOver[i].SetActive(false);
            }
        }
    }
    public void UpdateAccuracy(int correct, int total)
    {
        // For example, 7 correct of 10 gives 70: a score of 70, 70 / 20 = 3 stars and 70 / 30 =
        // effect 2.
        float percentage = (float)correct / total * 100;
        currentScore = (int)percentage;

        accuracyT.SetText(currentScore.ToString());

        //stars part
        currentStarCount = (int)(percentage / 20);
        UpdateStar(currentStarCount);

        UpdateEffect((int)(percentage / 30));
    }
}
