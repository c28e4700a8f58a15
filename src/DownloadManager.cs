/*
 * Downloads a surat's recitation audio, one .ogg file per ayat, into a folder named by the surat
 * ID under persistent storage. DownloadAudioSurat swaps the audio button for a progress bar and
 * queues every file, and a static completion event then counts successes to advance the bar. When
 * the count reaches the queued total, or on any error, the bar hides and the audio button returns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using LargeFileDownloader;
using System.Collections;

public class DownloadManager : MonoBehaviour
{
    public HUDManager hud;
    public string audioURL = "https://audio.studiopelangi.example/hafalan/alghamidi/";

    private int ayatTobeDownloaded;
    private int downloadedAyat;

    private void Awake()
    {
        // The event is static, so the handler is removed in OnDestroy to stop callbacks reaching a
        // destroyed object.
        FileDownloader.onComplete += OnDownloadComplete;
    }

    private void OnDestroy()
    {
        FileDownloader.onComplete -= OnDownloadComplete;
    }

    private void OnDownloadComplete(DownloadEvent e)
    {
        switch (e.status)
        {
            case DownloadStatus.Success:
                downloadedAyat++;
                print ("downloaded: " + downloadedAyat + "/" + ayatTobeDownloaded);
                // Float division gives a fill from 0 to 1; for example, 3 of 7 finished gives
                // 0.43.
                hud.UpdateProgressBar((float)downloadedAyat / ayatTobeDownloaded);

                if (downloadedAyat == ayatTobeDownloaded)
                {
                    hud.ShowDownloadProgress(false);
                    hud.ShowAudioButton(true);
                }
                break;

            case DownloadStatus.Downloading:
                break;

            case DownloadStatus.Error:
                if (e.error != null)
                {
                    Debug.Log("ERROR: " + e.error);
                }
                hud.ShowDownloadProgress(false);
                hud.ShowAudioButton(true);
                break;
        }
    }

    public void DownloadAudioSurat(string suratFileID, Surat surat)
    {
        hud.ShowAudioButton(false);
        hud.ShowDownloadProgress(true);
        StartCoroutine(DoDownloadSurat(suratFileID, surat));
    }

    IEnumerator DoDownloadSurat(string suratFileID, Surat surat)
    {
        // Counters are reset before queueing so that progress refers only to this surat.
        ayatTobeDownloaded = surat.ayats.Length;
        downloadedAyat = 0;

        string saveDirectory = Application.persistentDataPath + "/" + suratFileID;

        if (!Directory.Exists(saveDirectory))
        {
            Directory.CreateDirectory(saveDirectory);
        }

        FileDownloader fileDownloader = new FileDownloader();
        for (int i = 0; i < ayatTobeDownloaded; i++)
        {
            // Ayat numbers are zero-padded to three digits, so index 0 becomes "001", which is
            // appended to the surat ID with ".ogg" to form both the URL and the local file name.
            string ayatID = (i + 1).ToString("D3");
            string sourceURL = audioURL + suratFileID + ayatID + ".ogg";

            string fileName = Path.GetFileName(sourceURL);

            string filePath = Path.Combine(saveDirectory, fileName);

            fileDownloader.DownloadInQueue(sourceURL, filePath);
        }

        yield return null;
    }
}
