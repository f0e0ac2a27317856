using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;

/// <summary>
/// Empty behaviour that only brings in the CrossPlatformInput namespace.
/// </summary>
public class window_control : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
