/*
 * Once destryAfter seconds have passed, schedules this object's destruction for three seconds
 * later.
 */
using UnityEngine;

public class destroytimeskid : MonoBehaviour 
{
	public float destryAfter;
	float timer;
	
	void Start () 
	{

	}
	
	void Update () 
	{
		timer += Time.deltaTime;
		if(destryAfter <= timer)
		{
			Destroy(this.gameObject, 3.0f);
		}
	}
}
