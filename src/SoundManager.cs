using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource source;
    public AudioClip bgm;
    public AudioClip[] uiSFX, sfx;

    void Awake ()
    {
        // Every scene builds its own SoundManager, so later copies destroy themselves and the
        // first one stays as Instance.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayBGM ()
    {
        source.clip = bgm;
        source.Play();
    }

    public void PlayUISFX (int id)
    {
        source.PlayOneShot(uiSFX[id]);
    }

    public void PlaySFX (int id)
    {
        source.PlayOneShot(sfx[id]);
    }

    public bool PlayAyat (string suratFileID, int ayatID)
    {
        // The ayat index is 0-based but the file number is 1-based: surat "001" with ayatID 0
        // gives 001/001001.ogg under the persistent data path.
        string path = Application.persistentDataPath + "/" + suratFileID + "/" + suratFileID + (ayatID + 1).ToString("D3") + ".ogg";
        if (!File.Exists(path))
            return false;

        StartCoroutine(DoPlayAyat(path));
        return true;
    }

    IEnumerator DoPlayAyat (string path)
    {
        UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip("file://" + path, AudioType.OGGVORBIS);
        www.SendWebRequest();
        // The request runs while this coroutine yields one frame at a time until progress reaches
        // 1.
        while (www.downloadProgress < 1)
        {
            yield return null;
        }

        source.PlayOneShot(DownloadHandlerAudioClip.GetContent(www));
    }
}
