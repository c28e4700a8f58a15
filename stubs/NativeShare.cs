// Stand-in for NativeShare: Share prints what it would share.
public class NativeShare
{
    string shared = "share:";
    public NativeShare AddFile (string filePath) => Add(filePath);
    public NativeShare SetSubject (string subject) => Add(subject);
    public NativeShare SetText (string text) => Add(text);
    public void Share () => UnityEngine.Debug.Log(shared);
    NativeShare Add (string part) { shared += " " + part; return this; }
}
