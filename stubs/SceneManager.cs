// Stand-in for the Unity engine: loading a scene by its build index.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    /// <summary>The scenes in build order, laid out by the program that runs the engine.</summary>
    public static Action[] buildScenes = new Action[0];
    internal static int pending = -1;

    public static void LoadSceneAsync(int sceneBuildIndex)
    {
        if (sceneBuildIndex < 0 || sceneBuildIndex >= buildScenes.Length)
        {
            Debug.Log("Scene with build index " + sceneBuildIndex + " is not in the build settings");
            return;
        }
        pending = sceneBuildIndex;
    }
}
