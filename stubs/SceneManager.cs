// Stand-in for the Unity engine, not the engine: scenes are built by the host, so loading one only
// says its name.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(string sceneName)
    {
        Debug.Log("[Scene] " + sceneName);
    }
}
