/*
 * Shows the remaining character-to-target distance on a slider whose maximum is the starting
 * distance, so the slider falls toward zero on approach.
 */
using UnityEngine;
using UnityEngine.UI;

public class uicontrol : MonoBehaviour
{
    public Transform charater;
    public Transform target;
    public Slider distance;
    void Start()
    {
    distance.maxValue = Vector3.Distance(charater.position, target.position);

    }

    void Update()
    {
        distance.value = Vector3.Distance(charater.position, target.position);
    }
}
