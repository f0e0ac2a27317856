using UnityEngine;
using UnityEngine.SceneManagement;
public class back : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is the Android back button, so pressing it on a device exits the whole
        // application.
        if (Input.GetKeyDown (KeyCode.Escape))
        {
            Application.Quit ();
        }

    }
}
