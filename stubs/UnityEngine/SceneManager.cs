// Stand-in for the engine's scene loading; example/ loads the scene asked for.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static string requested;
    public static void LoadScene(string sceneName) => requested = sceneName;
}
