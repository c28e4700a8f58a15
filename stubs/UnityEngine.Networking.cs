// Stand-in for UnityEngine.Networking: HTTP in the background, file:// from disk.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking;

public class UnityWebRequest (string url)
{
    volatile float progress;
    public string url = url, method, error;
    public bool isNetworkError, isHttpError;
    public DownloadHandler downloadHandler;
    public float downloadProgress => progress;

    public static string EscapeURL (string s) => WebUtility.UrlEncode(s);

    public void SendWebRequest () => Task.Run(async () =>
    {
        try
        {
            var response = url.StartsWith("file://") ? null : await new HttpClient().GetAsync(url);
            if (isHttpError = response?.IsSuccessStatusCode == false) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            byte[] data = response == null ? File.ReadAllBytes(url[7..]) : await response.Content.ReadAsByteArrayAsync();
            if (downloadHandler is DownloadHandlerFile file && !isHttpError) File.WriteAllBytes(file.path, data);
        }
        catch (Exception e)
        {
            isNetworkError = true;
            error = e.Message;
        }
        progress = 1;
    });
}

public class DownloadHandler { }

public class DownloadHandlerFile (string path) : DownloadHandler
{
    internal string path = path;
    public bool removeFileOnAbort;
}

public class DownloadHandlerAudioClip : DownloadHandler
{
    /// <summary>
    /// This stub returns an empty clip named after the file, whereas Unity decodes the downloaded
    /// audio into the clip.
    /// </summary>
    public static AudioClip GetContent (UnityWebRequest www) => new() { name = Path.GetFileNameWithoutExtension(www.url) };
}

public static class UnityWebRequestMultimedia
{
    public static UnityWebRequest GetAudioClip (string uri, AudioType audioType) => new(uri) { downloadHandler = new DownloadHandlerAudioClip() };
}
