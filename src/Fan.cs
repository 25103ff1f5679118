/*
 * Breaks a fan part once: Check blocks repeats, a Wings copy lasts 5 s, and Imain 1 flags DM's
 * main fan.
 */
using UnityEngine;

public class Fan : MonoBehaviour {

	public DriveMe DM;
	public int Imain;
	public int Check;
	public GameObject Wings;


	public void ItsMe()
	{
		if(Check==0)
		{
			Check=1;
			if(Imain==1)
			{
				DM.IsMainFan=true;
			}
			GameObject b = Instantiate(Wings, transform.position, transform.rotation);
			Destroy(b, 5.0f);
			gameObject.SetActive(false);
		}
	}


}
