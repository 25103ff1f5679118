/*
 * Makes a wheel mesh follow its WheelCollider's steer angle and spin. rpm × 6 turns revolutions
 * per minute into degrees per second.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour
{
	public WheelCollider correspondingCollider;
	public float rotationValue = 0.0f; 
	public float tresHold = 0.55f;
	
	
	void Update()
	{
		if(correspondingCollider)
		{
			transform.rotation = correspondingCollider.transform.rotation * Quaternion.Euler(rotationValue, correspondingCollider.steerAngle, 0);
			rotationValue = rotationValue + (correspondingCollider.rpm * 6) * Time.deltaTime;
		} 
	}
}
