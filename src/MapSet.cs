/*
 * Keeps this map tile near the car by shifting it a fixed step along x or z whenever the car is
 * too far from it on that axis. The static IsAccess flag is shared by all instances and turns the
 * shifting off for every tile.
 */
using UnityEngine;

public class MapSet : MonoBehaviour 
{
	public GameObject CAR;
	private float X_Diference = 320.0f;
	private float Z_Diference = 350.0f;
	private float X_Move = 624.0f;
	private float Z_Move = 666.0f;
	public static bool IsAccess=true;
	
	void Update () 
	{
		if (IsAccess)
		{
			// Example: tile x 1000, car x 600, gap 400 ≥ 320, so the tile moves to 376, now 224
			// behind the car and under the threshold.
			if(transform.position.x >= CAR.transform.position.x)
			{
				float Diference = Mathf.Abs(transform.position.x - CAR.transform.position.x);
				if(Diference >= X_Diference)
				{
					transform.position = new Vector3(transform.position.x - X_Move,transform.position.y,transform.position.z);
				}
			}
			if(transform.position.x < CAR.transform.position.x)
			{
				float Diference = Mathf.Abs(CAR.transform.position.x - transform.position.x);
				if(Diference >= X_Diference)
				{
					transform.position = new Vector3(transform.position.x + X_Move,transform.position.y,transform.position.z);
				}
			}
			
			// Z follows the same test with a threshold of 350 and a step of 666.
			if(transform.position.z >= CAR.transform.position.z)
			{
				float Diference = Mathf.Abs(transform.position.z - CAR.transform.position.z);
				if(Diference >= Z_Diference)
				{
					transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z - Z_Move);
				}
			}
			if(transform.position.z < CAR.transform.position.z)
			{
				float Diference = Mathf.Abs(CAR.transform.position.z - transform.position.z);
				if(Diference >= Z_Diference)
				{
					transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z + Z_Move);
				}
			}
		}
	}
}
