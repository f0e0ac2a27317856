using UnityEngine;
using UnityEngine.UI;

public class uicontrol : MonoBehaviour
{
    public Transform charater;
    public Transform target;
    public Slider distance;
    void Start()
    {
    // The starting distance becomes the slider maximum, so the bar shrinks toward zero as the goal
    // gets closer.
    float distanceA = Vector3.Distance(charater.position, target.position);
    distance.maxValue = distanceA;

    }

    void Update()
    {
        float distanceA = Vector3.Distance(charater.position, target.position);
        distance.value = distanceA;
    }
}
