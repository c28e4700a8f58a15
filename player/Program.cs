// The Unity player's part: 30 frames a second, typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int frameMilliseconds = 33;

    public static void Main (string[] args)
    {
        // Data goes under DATA_DIR, or a relative data folder when it is unset. The cache folder
        // sits inside it.
        string data = Application.persistentDataPath = Environment.GetEnvironmentVariable("DATA_DIR") ?? "data";
        Directory.CreateDirectory(Application.temporaryCachePath = data + "/cache");
        Application.streamingAssetsPath = AppContext.BaseDirectory + "StreamingAssets";
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Main Menu");
        // The first step builds the scene. The second runs Awake, Start and Update at zero time,
        // before any command.
        Engine.Step(0);
        Engine.Step(0);
        // The appended empty word lets one-word commands read words[1], so "show" gives ["show",
        // ""]. A zero-time step follows each command.
        for (string line; !Application.quit && (line = Console.ReadLine()) != null; Engine.Step(0)) Command(line.Split(' ', 2).Append("").ToArray());
    }

    static void Command (string[] words)
    {
        string name = words[1];
        // wait counts 30 frames a second, so "wait 1.2" runs 36 steps of 1/30 s.
        for (int i = words[0] == "wait" ? (int)(float.Parse(name, CultureInfo.InvariantCulture) * 30) : 0; i > 0 && !Application.quit; i--)
        {
            Engine.Step(1 / 30f);
            Thread.Sleep(frameMilliseconds);
        }
        var button = Find<Button>(name);
        if (words[0] == "click" && button?.interactable == true) Engine.Run(button.onClick.Invoke);
        if (words[0] == "toggle") Find<Toggle>(name)?.isOn ^= true;
        // Every key command presses Escape, and the next Step clears it.
        if (words[0] == "key") Input.down = KeyCode.Escape;
        if (words[0] == "show") Engine.objects.Where(o => o.transform.parent == null).ToList().ForEach(o => Show(o, ""));
    }

    /// <summary>
    /// This matches by name or by text prefix, but the component must sit on that same object.
    /// </summary>
    static T Find<T> (string name) => Engine.objects.Where(o => o.activeInHierarchy && (o.name == name || o.GetComponent<TextMeshProUGUI>()?.text?.StartsWith(name) == true)).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    static void Show (GameObject go, string indent)
    {
        if (!go.activeSelf) return;
        Console.WriteLine(indent + go.name + string.Concat(go.GetComponents<Component>().Select(c => c switch
        {
            TextMeshProUGUI text => " \"" + text.text + "\"",
            Text text => " \"" + text.text + "\"",
            Image image => (image.enabled ? "" : " off") + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00") : "") + Alpha(image.color.a),
            CanvasRenderer renderer => Alpha(renderer.GetAlpha()),
            Animator animator when animator.state != null => " (" + animator.state + ")",
            SpriteRenderer => " x " + go.transform.position.x.ToString("0.00"),
            Button => " [button]",
            _ => ""
        })));
        foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
    }

    static string Alpha (float alpha) => alpha < 1 ? " alpha " + alpha.ToString("0.00") : "";
}
