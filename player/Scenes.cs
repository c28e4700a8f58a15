// The scenes as their files would build them; art and sounds are blank.
using System.Linq;
using RTLTMPro;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps each scene name to the method that builds it; the keys must match the names passed to
    /// LoadScene, such as "Game" and "Main Menu".
    /// </summary>
    public static void Register () => SceneManager.scenes = new() { ["Main Menu"] = MainMenu, ["Surat Selection"] = SuratSelection, ["Game"] = Game, ["Downloader"] = DownloadTest };

    /// <summary>
    /// Creates a named object under parent, or at the root when parent is null; passing active
    /// false keeps panels and prefab holders hidden until code shows them.
    /// </summary>
    static GameObject Make (string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets a new object of its own named after it, so extra components on an object
    /// are added separately with AddComponent.
    /// </summary>
    static T Add<T> (string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static TextMeshProUGUI Label (string name, Transform parent) => Add<TextMeshProUGUI>(name, parent);

    /// <summary>
    /// Numbers objects from 1, so Many with "Heart" and 3 gives "Heart 1", "Heart 2" and "Heart 3".
    /// </summary>
    static T[] Many<T> (string name, int count, Transform parent) where T : Component, new() => Enumerable.Range(1, count).Select(i => Add<T>(name + " " + i, parent)).ToArray();

    /// <summary>
    /// Returns the object rather than the Button so callers can add more components to it.
    /// </summary>
    static GameObject AddButton (string name, Transform parent, UnityAction action)
    {
        var button = Add<Button>(name, parent);
        button.onClick.AddListener(action);
        return button.gameObject;
    }

    /// <summary>
    /// Creates the event and gives it the one action; Surat Selection uses it to return to Main
    /// Menu, and Game uses it to pause.
    /// </summary>
    static void AddBackEscape (Transform parent, UnityAction action)
    {
        var back = Add<ButtonBackEscape>("Back Escape", parent);
        back.events = new UnityEvent();
        back.events.AddListener(action);
    }

    /// <summary>
    /// The Image sits on the same object and is stored in the field that DoTransition fades.
    /// </summary>
    static Transition AddTransition (Transform parent)
    {
        var transition = Add<Transition>("Transition", parent);
        transition.image = transition.gameObject.AddComponent<Image>();
        return transition;
    }

    /// <summary>
    /// Three inactive objects numbered 1 to 3, left for code to switch on.
    /// </summary>
    static GameObject[] AddGrades (string name, Transform parent) => Enumerable.Range(1, 3).Select(i => Make(name + " " + i, parent, false)).ToArray();

    /// <summary>
    /// Numbered from 0 so that a clip's index matches the id given to PlayUISFX or PlaySFX:
    /// Clips("ui ", 2) gives "ui 0" and "ui 1", so only ids 0 and 1 are valid.
    /// </summary>
    static AudioClip[] Clips (string name, int count) => Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();

    /// <summary>
    /// Every scene calls this, but SoundManager.Awake destroys any copy once an instance exists, so
    /// the one from the first scene loaded persists.
    /// </summary>
    static void AddSoundManager ()
    {
        var sound = Add<SoundManager>("Sound Manager");
        sound.source = sound.gameObject.AddComponent<AudioSource>();
        sound.bgm = new AudioClip { name = "bgm" };
        sound.uiSFX = Clips("ui ", 2);
        sound.sfx = Clips("sfx ", 10);
    }

    static void MainMenu ()
    {
        AddSoundManager();
        var menu = Add<MainMenuManager>("Main Menu");
        menu.saver = menu.gameObject.AddComponent<SaveManager>();
        var canvas = Make("Canvas").transform;
        menu.star = Label("Star", canvas);
        // Both buttons set the mode before Play, so Play runs with the mode just chosen: 1 for
        // Read and 0 for Play Game.
        AddButton("Read", canvas, () => { menu.SetGameMode(1); menu.Play(); });
        AddButton("Play Game", canvas, () => { menu.SetGameMode(0); menu.Play(); });
        AddButton("About", canvas, () => menu.ShowAbout(true));
        AddButton("Contact", canvas, menu.Contact);
        AddButton("Rate", canvas, menu.GiveRating);
        AddButton("Privacy Policy", canvas, menu.PrivacyPolicy);
        AddButton("Share", canvas, menu.Share);
        // The About panel starts hidden; its Close button is a child and calls ShowAbout(false).
        menu.about = Make("About Panel", canvas, false);
        AddButton("Close", menu.about.transform, () => menu.ShowAbout(false));
        menu.transition = AddTransition(canvas);
    }

    static void SuratSelection ()
    {
        AddSoundManager();
        var reader = Add<ReaderManager>("Reader");
        // Templates live under an inactive root so they stay hidden; ReaderManager clones them
        // into the surat, page and ayat lists.
        var prefabs = Make("Prefabs", null, false).transform;
        var canvas = Make("Canvas").transform;
        reader.suratList = Make("Surats", canvas).transform;
        reader.pageList = Make("Pages", canvas).transform;
        reader.ayatList = Make("Ayats", canvas).transform;
        reader.ayatPerPage = 5;

        var surat = reader.buttonSuratPrefab = Add<ButtonSurat>("Surat", prefabs);
        surat.displayTextT = surat.gameObject.AddComponent<TextMeshProUGUI>();
        surat.gameObject.AddComponent<Button>().onClick.AddListener(surat.PlaySurat);

        var ayat = reader.buttonAyatPrefab = Add<ButtonAyat>("Ayat", prefabs);
        ayat.displayTextT = Add<RTLTextMeshPro>("Arab", ayat.transform);
        ayat.latinT = Add<Text>("Latin", ayat.transform);
        ayat.ayatOrderT = Label("Number", ayat.transform);
        ayat.gameObject.AddComponent<Button>().onClick.AddListener(ayat.PlayAyat);

        var page = reader.pageButtonPrefab = Add<PageButton>("Page", prefabs);
        page.pageNumberT = Label("Number", page.transform);
        page.hex = Add<Image>("Hex", page.transform);
        page.gameObject.AddComponent<Button>().onClick.AddListener(page.ChangePage);

        AddBackEscape(canvas, () => reader.LoadScene("Main Menu"));
    }

    static GameObject Background (string name, Transform parent)
    {
        var background = Make(name, parent);
        background.AddComponent<BackgroundScroller>();
        var parts = Many<BackgroundScrollerPart>("Layer", 2, background.transform);
        for (int i = 0; i < 2; i++)
        {
            // Layer speeds are -1 - i, so the first layer gets -1 and the second -2.
            parts[i].speed = -1 - i;
            foreach (var sprite in Many<SpriteRenderer>("Sprite", 2, parts[i].transform)) sprite.bounds.size = new Vector3(10, 10);
        }
        return background;
    }

    static void Game ()
    {
        AddSoundManager();
        var quiz = Add<QuizManager>("Quiz");
        // The HUD, download and save components share the quiz object, and the links below let HUD
        // and download reach each other and the quiz.
        var hud = quiz.hud = quiz.gameObject.AddComponent<HUDManager>();
        var download = quiz.downloadManager = quiz.gameObject.AddComponent<DownloadManager>();
        quiz.saver = quiz.gameObject.AddComponent<SaveManager>();
        download.hud = hud;
        // When AUDIO_URL is set it replaces the download address; when it is unset the component
        // keeps its own.
        download.audioURL = System.Environment.GetEnvironmentVariable("AUDIO_URL") ?? download.audioURL;
        hud.quiz = quiz;

        var prefabs = Make("Prefabs", null, false).transform;
        quiz.background = Add<BackgroundManager>("Background");
        // Both backgrounds are built under the inactive Prefabs root, so neither is visible on its
        // own.
        quiz.background.backgrounds = new[] { Background("Background 1", prefabs), Background("Background 2", prefabs) };

        var canvas = Make("Canvas").transform;
        hud.healthsAnim = Many<Animator>("Heart", 3, canvas);
        foreach (var heart in hud.healthsAnim) heart.Play("Default");
        hud.suratT = Label("Surat", canvas);
        hud.ayatT = Label("Ayat", canvas);
        // Each lambda captures its own i, so the button named "Choice 1" calls Choose(0), up to
        // "Choice 3", which calls Choose(2).
        hud.choicesGO = Enumerable.Range(0, 3).Select(i => AddButton("Choice " + (i + 1), canvas, () => quiz.Choose(i))).ToArray();
        // choicesRT and choicesT are built from choicesGO in order, so one index names the same
        // choice in all three arrays.
        hud.choicesRT = hud.choicesGO.Select(choice => choice.AddComponent<RectTransform>()).ToArray();
        hud.choicesT = hud.choicesGO.Select(choice => choice.AddComponent<RTLTextMeshPro>()).ToArray();
        foreach (var choice in hud.choicesGO)
        {
            choice.AddComponent<CanvasRenderer>();
            Make("light right", choice.transform, false);
            Make("light wrong", choice.transform, false);
        }
        hud.bleed = Add<Image>("Bleed", canvas);
        // The overlay is red with alpha 0, so it stays invisible until its alpha is raised.
        hud.bleed.color = new Color(1, 0, 0, 0);
        hud.playAudioButton = AddButton("Play Audio", canvas, quiz.PlayAudio);
        hud.audioButton = AddButton("Audio", canvas, quiz.PlayAudio);
        hud.timerBarImg = Add<Image>("Timer", canvas);
        hud.starsAnim = Many<Animator>("Star", 5, canvas);
        hud.accuracyT = Label("Accuracy", canvas);
        hud.nilaiEffect = AddGrades("Grade", canvas);
        AddButton("Pause", canvas, hud.Pause);
        // Escape and the Pause button both call hud.Pause.
        AddBackEscape(canvas, hud.Pause);

        hud.gameOver = Make("Result", canvas, false);
        hud.gameOver.AddComponent<Animator>();
        var result = hud.gameOver.transform;
        hud.scoreT = Label("Score", result);
        hud.starsAnimResult = Many<Animator>("Result Star", 5, result);
        hud.nilaiEffectGameOver = AddGrades("Result Grade", result);
        var nav = (hud.endNavButton = Make("Nav", result, false)).transform;
        // QuizManager.suratID is static and survives the reload, so Retry replays the surat chosen
        // before.
        AddButton("Retry", nav, () => quiz.LoadScene("Game")).AddComponent<CanvasRenderer>();
        AddButton("Menu", nav, () => quiz.LoadScene("Main Menu")).AddComponent<CanvasRenderer>();

        var pause = (hud.pauseMenu = Make("Pause Menu", canvas, false)).transform;
        AddButton("Resume", pause, hud.Resume);
        AddButton("Menu", pause, () => { hud.BackToMenu(); quiz.LoadScene("Main Menu"); });
        var rate = (hud.rateMenu = Make("Rate Menu", canvas, false)).transform;
        AddButton("Yes", rate, () => hud.Rate(true));
        AddButton("No", rate, () => hud.Rate(false));
        hud.toggleReminder = Add<Toggle>("Skip Reminder", rate);
        var dialogue = (hud.dialogueBox = Make("Download Dialogue", canvas, false)).transform;
        hud.dialogueText = Label("Text", dialogue);
        AddButton("Yes", dialogue, quiz.DownloadAudio);
        // No only hides the dialogue, while Yes starts quiz.DownloadAudio.
        AddButton("No", dialogue, () => hud.dialogueBox.SetActive(false));
        hud.downloadProgress = Make("Download Progress", canvas, false);
        hud.downloadProgressBar = Add<Image>("Bar", hud.downloadProgress.transform);
        hud.downloadProgressBar.fillAmount = 0;
        hud.transition = AddTransition(canvas);
    }

    static void DownloadTest ()
    {
        var downloader = Add<Downloader>("Downloader");
        // url is read after the AUDIO_URL override, so all three buttons use the final address.
        var url = downloader.audioURL = System.Environment.GetEnvironmentVariable("AUDIO_URL") ?? downloader.audioURL;
        var canvas = Make("Canvas").transform;
        downloader.debugT = Add<Text>("Debug", canvas);
        AddButton("Download Surat", canvas, () => downloader.DownloadAudioSurat(1));
        AddButton("Download File", canvas, () => downloader.DownloadFile(url));
        // The appended name follows SoundManager's ayat file pattern of a three-digit surat then a
        // three-digit ayat, so surat 1, ayat 1 is "001001.ogg".
        AddButton("Download File 2", canvas, () => downloader.DownloadFile2(url + "001001.ogg"));
    }
}
