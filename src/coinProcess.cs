/*
 * Spins a pickup each frame; any trigger contact adds 3 currency and hides the pickup.
 */
using UnityEngine;

public class coinProcess : MonoBehaviour
{
    void Update()
    {
    transform.Rotate(3,0f,0);
	}

    void OnTriggerEnter(Collider col)
    {
        carcontrol.Instance.currency+=3;
      this.gameObject.SetActive(false);
    }
}
