/*
 * Starts asynchronously loading the scene at the given build index, replacing the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class levelloader : MonoBehaviour
{
    
    public void loadlevel(int sceneIndex)
    {
        SceneManager.LoadSceneAsync(sceneIndex);
    }
}
