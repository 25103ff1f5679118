using UnityEngine;

public class FolowCam : MonoBehaviour 
{
	public Transform car;
	public Vector3 distance;
	public float positiondamping, rotationdamping;

	// Use this for initialization
	void Start () 
	{
	}
	// Update is called once per frame
	void Update () 
	{
	}
	// after all other movement calculation
	void LateUpdate () 
	{
		if (!car)//checking for car
		{
			return;
		}

		// The offset is in car space, so the camera stays behind the car however it turns. A
		// damping value times deltaTime above 1 overshoots.
		Vector3 wantedPosition = car.position + car.rotation * distance;
		//lerp is smoothly going from staring to end with the over time that what it does from start to the end
		//back camera so the car will be in the camera view
		Vector3 pos = Vector3.Lerp (transform.position, wantedPosition, positiondamping * Time.deltaTime);

		transform.position = pos;
		//Quaternion is the class that handles the camera Rotation chain
		Quaternion wantedRotation = Quaternion.LookRotation (car.position - transform.position, car.up);
		//smoothly go from start rotating chains to the end rotation chains
		transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationdamping);
	}
}
