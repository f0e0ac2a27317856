/*
 * Copies a WheelCollider's world pose onto this transform every frame, so a wheel mesh follows
 * suspension travel, steering and spin.
 */
using UnityEngine;

public class targetwheels : MonoBehaviour
{
    public WheelCollider TargetWheels;
    private Vector3 wheelposition = new Vector3();
    private Quaternion wheelrotation = new Quaternion();

    void Update()
    {

        TargetWheels.GetWorldPose(out wheelposition, out wheelrotation);
        transform.position = wheelposition;
        transform.rotation = wheelrotation;
    }

}
