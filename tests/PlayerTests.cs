/*
 * Plays the whole game through Program.Main with scripted console input and checks its console
 * output. Job starts a local HTTP listener for audio downloads and points AUDIO_URL at it. It
 * gives each run a fresh temporary DATA_DIR, feeds the commands as lines, and then looks for the
 * expected texts in order. Parallel runs are turned off because every run swaps Console input and
 * output, environment variables and static engine state.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each text shows after the last, a ! one not before the next.
public class PlayerTests
{
    /// <summary>
    /// These command sequences are joined into the inline data below. Lose waits and then clicks
    /// Retry, and Nine repeats Lose nine times. A1 to A4 click answer buttons by their shown text,
    /// and Menu returns to the menu and prints the screen.
    /// </summary>
    const string Read = "click Read|wait 1.2|", Play = "click Play Game|wait 1.1|click 112|wait 0.1|", Lose = "wait 41|click Retry|", Menu = "click Menu|wait 0.1|show";
    const string Nine = Lose + Lose + Lose + Lose + Lose + Lose + Lose + Lose + Lose, A1 = "click قُلۡ|show|wait 1.1|", A2 = "click ٱللَّهُ|show|wait 1.1|", A3 = "click لَمۡ|wait 1.1|", A4 = "click وَلَمۡ|";

    [Fact]
    public void ShareSavesAPictureOfTheScreen ()
    {
        // Job is called directly with default arguments, so this starts at Main Menu, and the
        // share log line must name the image file.
        Job(null, null, "click Share|wait 0.1", "img.png Hafalan Quran Unduh");
        // The image is read back from the cache folder of the DATA_DIR that Job has just set for
        // this run.
        string png = Convert.ToHexString(File.ReadAllBytes(Environment.GetEnvironmentVariable("DATA_DIR") + "/cache/shared img.png"));
        // Only the leading bytes of the saved image are compared, not its pixels.
        Assert.StartsWith("89504E470D0A1A0A0000000D49484452000002D000000500", png);
    }

    // With a missing file, 127.0.0.1 serves all but it in real time.
    [Theory]
    [InlineData(null, null, "wait 1|show|click About|show|click Close|click Contact|click Rate|click Privacy Policy|key escape|show", "bgm", "0/570", "alpha 0", "About Panel", "ui 1",
        "Quran&body=\n", "HafalanQuran", "privacy-policy", "quit", "!Canvas")]
    [InlineData(null, null, Read + "show|click 1.|click Ayat 1|show|click Page 2|show|click 2.|click 112|show|key escape|wait 0.1|show", "114. An-Nas",
        "not downloaded", "Page 2", "!Page 3", "nastaAAeenu\"\n      Number \"5", "!Ayat 6", "Hex off\n    Page 2 [button]\n      Number \"2\"\n      Hex\n", "!Ayat 5", "Ayat 7", "002.xml", "!Page 2", "Ayat 4", "Play")]
    [InlineData(null, null, Play + "show|wait 1|show|" + A1 + A2 + "click قُلۡ|click ٱللَّهُ|show|wait 1.1|show", "Background 2", "Heart 3 (Default)", "Al-Ikhlas", "Ayat \"1",
        "Choice 3", "alpha 0", "Choice 3", "!alpha", "Bleed", "sfx 0", "light right", "Star 1 (Star Gain)", "\"25", "\"50", "Grade 1", "sfx 1", "3 (Health Break)",
        "light wrong", "Bleed\n", "Ayat \"4", "Bleed alpha 0")]
    [InlineData(null, null, Play + A1 + A2 + A3 + A4 + "wait 8|show|" + Menu + "|" + Play + "wait 41|" + Menu, "Score \"100", "Result Star 5 (Star Gain)", "Result Grade 3",
        "Menu [button]", "5/570", "5/570")]
    [InlineData(null, null, Play + "click Pause|wait 11|show|click Resume|wait 9.8|show|wait 0.5|show|wait 30|show|click Retry|wait 0.1|show|key escape|show|" + Menu, "Pause Menu", "x -9.87", "Heart 3 (Default)",
        "fill 0.0", "!Pause Menu", "Transition", "x 9.63", "Heart 3 (Health Break)", "Accuracy \"0", "Heart 1 (Health Break)", "Ayat \"3", "Result (Gameover Show)", "Score \"0", "Nav", "Ayat \"1", "!Result", "Transition", "Pause Menu", "Play Game")]
    [InlineData(null, null, Play + Nine + "wait 41|show|click Yes|" + Lose + Nine + "wait 41|toggle Skip Reminder|click No|" + Lose + Nine + "wait 41|show", "Rate Menu", "HafalanQuran", "!Rate Menu")]
    [InlineData("002002.mp3", "Downloader", "click Download Surat|wait 5|show|click Download File|wait 2|click Download File 2|wait 1|show", "download completed", "ERROR: ", "002002.mp3",
        "Download saved to:", "downloaded: 9/7")]
    [InlineData("113003.ogg", null, "click Play Game|wait 1.1|click 113|wait 0.1|click Audio|click Yes|wait 8|show|key escape|click Menu|wait 1|" + Play
        + "click Audio|show|click Yes|show|wait 2|show|click Audio|wait 1|key escape|click Menu|wait 1|" + Read + "click 112|click Ayat 2|wait 2", "ERROR: ", "113003.ogg", "4/5", "  Audio", "!Progress", "Transition",
        "Al-Ikhlas?", "Bar fill 0.00", "!5/5", "4/4", "  Audio", "!Progress", "Transition", "play 112001", "play 112002")]
    public void Job (string missing, string scene, string commands, params string[] texts)
    {
        // A random port in 20000 to 59999 keeps one run's prefix apart from the next.
        string url = "http://127.0.0.1:" + Random.Shared.Next(20000, 60000) + "/";
        using var server = new HttpListener { Prefixes = { url } };
        server.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                // The loop serves requests until the process ends. No body is ever written, only a
                // status code.
                var context = await server.GetContextAsync();
                // Only the last path segment is matched, so missing names a file such as
                // 002002.mp3 whatever folder is requested; every other request gets 200.
                context.Response.StatusCode = context.Request.Url.Segments[^1] == missing ? 404 : 200;
                context.Response.Close();
            }
        });
        Environment.SetEnvironmentVariable("AUDIO_URL", url);
        Environment.SetEnvironmentVariable("DATA_DIR", Directory.CreateTempSubdirectory().FullName);
        Program.frameMilliseconds = missing == null ? 0 : 33;
        // Each '|' becomes a line break, so every command is read as its own input line.
        Console.SetIn(new StringReader(commands.Replace('|', '\n')));
        var output = new StringWriter();
        Console.SetOut(output);
        // Application.quit is static, so a quit from an earlier run would otherwise carry into
        // this one.
        UnityEngine.Application.quit = false;
        // With no scene given, the game starts at Main Menu.
        Program.Main(new[] { scene ?? "Main Menu" });
        string shown = output.ToString();
        int at = 0;
        // Each text is paired with the text after it; the last one is paired with "".
        foreach (var (text, next) in texts.Zip(texts.Skip(1).Append("")))
            if (text[0] == '!') Assert.DoesNotContain(text[1..], shown[at..(next == "" ? ^0 : shown.IndexOf(next, at))]);
            else Assert.True((at = shown.IndexOf(text, at) + text.Length) >= text.Length, text + " not in " + shown);
    }
}
