/*
 * Locks both door joints at start; a collision with relative speed above 10 breaks the
 * ChildDestroy part on the hit collider and frees the doors' Y rotation once.
 */
using UnityEngine;

public class HeadParent : MonoBehaviour {


	public GameObject DoorLeft;
	public GameObject DoorRight;
	public bool IsMotionFree=false;
	public int WhoI=0;


	// Use this for initialization
	void Start ()
	{
		// Door Y rotation starts locked so the doors stay shut until a hard hit.
		IsMotionFree=false;

			ConfigurableJoint cj = DoorLeft.GetComponent<ConfigurableJoint>();
			cj.angularYMotion = ConfigurableJointMotion.Locked;
			ConfigurableJoint cj1 = DoorRight.GetComponent<ConfigurableJoint>();
			cj1.angularYMotion = ConfigurableJointMotion.Locked;

	}

	void OnCollisionEnter(Collision collision) 
	{
		// Looked up on the first contact's own collider and its children; it may be absent, hence
		// the null check.
		ChildDestroy part =collision.contacts[0].thisCollider.gameObject.GetComponentInChildren<ChildDestroy>();
			if(collision.relativeVelocity.magnitude > 10f)
			{
				if(part!=null)
				{
					part.ItsMe();
				}
				// Part breakage happens on every hard hit, but IsMotionFree frees the doors only
				// once.
				if(IsMotionFree==false)
				{
					ConfigurableJoint cj = DoorLeft.GetComponent<ConfigurableJoint>();
					cj.angularYMotion = ConfigurableJointMotion.Free;
					ConfigurableJoint cj1 = DoorRight.GetComponent<ConfigurableJoint>();
					cj1.angularYMotion = ConfigurableJointMotion.Free;
					IsMotionFree=true;
				}

			}



	}
}
