// Stand-in for Better Streaming Assets: reads under Application.streamingAssetsPath.
using System.IO;
using UnityEngine;

public static class BetterStreamingAssets
{
    public static void Initialize () { }
    public static Stream OpenRead (string path) => File.OpenRead(Application.streamingAssetsPath + "/" + path);
    public static string[] ReadAllLines (string path) => File.ReadAllLines(Application.streamingAssetsPath + "/" + path);
}
