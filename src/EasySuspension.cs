/*
 * Sets the suspension of every child WheelCollider each frame, in edit mode too, from a natural
 * frequency and damping ratio. It also places each wheel's force application point relative to the
 * Rigidbody's center of mass.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EasySuspension : MonoBehaviour
{
	[Range(0, 20)]
	public float naturalFrequency = 10;
	[Range(0, 3)]
	public float dampingRatio = 0.8f;
	[Range(-1, 1)]
	public float forceShift = 0.03f;
	public bool setSuspensionDistance = true;

	void Update()
	{
		WheelCollider[] wheels = GetComponentsInChildren<WheelCollider>();
		
		foreach (var wheel in wheels)
		{
			JointSpring spring = wheel.suspensionSpring;
			
			//Spring
			spring.spring = Mathf.Pow((Mathf.Sqrt(wheel.sprungMass) * naturalFrequency), 2);
			// The spring stiffness is sprungMass times frequency squared, and the damper is
			// dampingRatio times critical damping 2√(k·m); for example sprungMass 400 and
			// frequency 10 give spring 40000 and damper 2·0.8·√(40000·400) = 6400.
			spring.damper = 2 * dampingRatio * Mathf.Sqrt(spring.spring * wheel.sprungMass);
			wheel.suspensionSpring = spring;

			//ForceApplicationPointDistance
			Vector3 wheelRelativeBody = transform.InverseTransformPoint(wheel.transform.position);
			float distance = (GetComponent<Rigidbody>().centerOfMass.y - wheelRelativeBody.y) + wheel.radius;
			wheel.forceAppPointDistance = distance - forceShift;
			
			//SuspensionDistance
			if (spring.targetPosition > 0 && setSuspensionDistance)
			{
				// The travel length is chosen so that the static sag m·g/k is exactly
				// targetPosition of the full travel.
				wheel.suspensionDistance = wheel.sprungMass * Physics.gravity.magnitude / (spring.targetPosition * spring.spring);
			}
			
		}

	}
}
