// Stand-in for Large File Downloader: one file at a time.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace LargeFileDownloader;

public enum DownloadStatus { Downloading, Success, Error }

public record DownloadEvent (DownloadStatus status, string error);

public class FileDownloader
{
    public static event System.Action<DownloadEvent> onComplete;
    static Sender sender;

    public void DownloadInQueue (string url, string path)
    {
        if (sender == null) Object.DontDestroyOnLoad((sender = new GameObject("FileDownloader").AddComponent<Sender>()).gameObject);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        sender.requests.Enqueue(new UnityWebRequest(url) { downloadHandler = new DownloadHandlerFile(path) });
    }

    class Sender : MonoBehaviour
    {
        internal Queue<UnityWebRequest> requests = new();

        void Update ()
        {
            if (requests.TryPeek(out var request) && request.downloadProgress == 1)
            {
                requests.Dequeue();
                onComplete?.Invoke(new(request.error == null ? DownloadStatus.Success : DownloadStatus.Error, request.url + ": " + request.error));
            }
            if (requests.TryPeek(out request) && request.method == null)
            {
                request.method = "GET";
                request.SendWebRequest();
            }
        }
    }
}
