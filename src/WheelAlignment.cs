/*
 * Each frame turns the wheel model to its WheelCollider's rotation and steer angle, plus a spin
 * that builds up from the wheel's rpm.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour
{
	public WheelCollider correspondingCollider;
	public float rotationValue;
	public float tresHold = 0.55f;

	void Update ()
	{



		if (correspondingCollider) {
			transform.rotation = correspondingCollider.transform.rotation * Quaternion.Euler (rotationValue, correspondingCollider.steerAngle, 0);
			// rpm × 360 degrees / 60 seconds gives degrees per second, hence the factor 6.
			rotationValue += correspondingCollider.rpm * (6) * Time.deltaTime;
		}



	}

}
