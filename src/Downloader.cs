using UnityEngine;
using System.Collections;
using LargeFileDownloader;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.UI;
/// <summary>
/// Testing our downloader here
/// </summary>
public class Downloader : MonoBehaviour
{
    public Text debugT;
    public string audioURL = "https://audio.studiopelangi.example/hafalan/alghamidi/";

    private int downloadedAyat;
    private int ayatTobeDownloaded;

    private void Awake()
    {
        BetterStreamingAssets.Initialize();
        FileDownloader.onComplete += OnDownloadComplete;
    }

    public void DownloadFile(string sourceURL)
    {
        string saveDirectory = Application.persistentDataPath + "/" + "Test Folder";
        print(saveDirectory);
        FileDownloader fileDownloader = new FileDownloader();
        // Builds 002001.mp3 through 002003.mp3; the sourceURL argument is replaced on each pass.
        for (int i = 0; i < 3; i++)
        {
            sourceURL = audioURL + "00200" + (i + 1) + ".mp3";
            print(sourceURL);

            string fileName = Path.GetFileName(sourceURL);

            string filePath = Path.Combine(saveDirectory, fileName);

            fileDownloader.DownloadInQueue(sourceURL, filePath);
        }

        debugT.text = "download started";
    }

    private void OnDownloadComplete(DownloadEvent e)
    {
        switch (e.status)
        {
            case DownloadStatus.Success:
                downloadedAyat++;
                debugT.text += "downloaded: " + downloadedAyat + "/" + ayatTobeDownloaded + "\n";
                if (downloadedAyat == ayatTobeDownloaded)
                {
                    debugT.text += "download completed\n";
                }
                break;

            case DownloadStatus.Downloading:
                break;

            case DownloadStatus.Error:
                if (e.error != null)
                {
                    debugT.text += e.error;
                    Debug.Log("ERROR: " + e.error);
                }
                break;
        }
    }

    private void OnProgress(DownloadEvent e)
    {
        switch (e.status)
        {
            case DownloadStatus.Downloading:

                break;
        }
    }

    #region using webrequest

    public void DownloadFile2(string sourceURL)
    {
        StartCoroutine(DoDownloadFile2(sourceURL));
    }

    IEnumerator DoDownloadFile2(string sourceURL)
    {
        string savePath = Path.Combine(Application.persistentDataPath, "Test Folder");
        savePath = Path.Combine(savePath, "surat.ogg");
        if (!Directory.Exists(Path.GetDirectoryName(savePath)))
            Directory.CreateDirectory(Path.GetDirectoryName(savePath));

        UnityWebRequest uwr = new UnityWebRequest(sourceURL);
        uwr.method = "GET";
        DownloadHandlerFile dH = new DownloadHandlerFile(savePath);
        // If the request is aborted, the partly written file is deleted.
        dH.removeFileOnAbort = true;
        uwr.downloadHandler = dH;
        uwr.SendWebRequest();
        // Polls every frame and logs the percentage until progress reaches 1.
        while (uwr.downloadProgress < 1)
        {
            print(uwr.downloadProgress * 100);
            yield return null;
        }

        if (uwr.isNetworkError || uwr.isHttpError)
        {
            Debug.Log(uwr.error);

        }
        else
        {

            // Backslashes appear only in the logged text; savePath itself is unchanged.
            Debug.Log("Download saved to: " + savePath.Replace("/", "\\") + "\r\n" + uwr.error);


        }
    }

    IEnumerator DownloadProgress(UnityWebRequest uwr)
    {
        while (uwr.downloadProgress < 1)
        {
            print(uwr.downloadProgress);
            yield return null;
        }
    }


    #endregion

    public void DownloadAudioSurat(int suratOrder)
    {
        StartCoroutine(DoDownloadSurat(suratOrder));
    }

    IEnumerator DoDownloadSurat(int suratID)
    {
        SuratName[] names = Surat.GetAllSuratName();
        // suratID is one-based while names is zero-based, so surat 1 reads names[0].
        Surat surat = Surat.LoadSurat("Quran XML" + "/" + names[suratID - 1].filename);
        ayatTobeDownloaded = surat.ayats.Length;
        downloadedAyat = 0;

        // Folder names are padded to three digits: surat 2 saves under "002".
        string saveDirectory = Application.persistentDataPath + "/" + suratID.ToString("D3");

        if (!Directory.Exists(saveDirectory))
        {
            debugT.text += "directory not exist. create a new directory. \n";
            Directory.CreateDirectory(saveDirectory);
        }

        FileDownloader fileDownloader = new FileDownloader();

        string suratIDF = suratID.ToString("D3");

        for (int i = 0; i < ayatTobeDownloaded; i++)
        {
            string ayatID = (i + 1).ToString("D3");
            // Surat 2, ayat 15 gives the URL ending "002015.ogg"; the file name is taken from the
            // URL.
            string sourceURL = audioURL + suratIDF + ayatID + ".ogg";
            print(sourceURL);

            string fileName = Path.GetFileName(sourceURL);

            string filePath = Path.Combine(saveDirectory, fileName);

            fileDownloader.DownloadInQueue(sourceURL, filePath);
            debugT.text += "downloading " + sourceURL + "\n";
        }

        yield return null;
    }

    [ContextMenu("test download")]
    void TestDownload ()
    {
        debugT.text = "";
        // Surat IDs here start at 1.
        DownloadAudioSurat(1);
    }
}
