// Stand-in for UnityEngine.SceneManagement: scenes load at the end of the frame.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static System.Collections.Generic.Dictionary<string, System.Action> scenes = new();
    internal static string loading;
    public static void LoadScene (string sceneName) => loading = sceneName;
}
