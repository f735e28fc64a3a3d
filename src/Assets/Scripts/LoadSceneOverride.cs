/*
 * Thin wrappers that load a scene by name or build index.
 */
using UnityEngine.SceneManagement;

public static class LoadSceneOverride
{
    public static void LoadScene(string Scene)
    {
        SceneManager.LoadScene(Scene);
    }
    public static void LoadScene(int Index)
    {
        SceneManager.LoadScene(Index);
    }
}
