using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckPointScript : MonoBehaviour {
    GameObject forSound;
    BGSound BGS;

    void Start()
    {
        // The sound object is optional; without it pickups run silently.
        forSound = GameObject.Find("forSound");
        if (forSound)
        {
            BGS = forSound.GetComponent<BGSound>();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only objects tagged "UserCar" collect the checkpoint.
        if (other.gameObject.tag == "UserCar")
        {
            // Turning this object off stops its own coroutines, so the car that collected it
            // counts down the respawn.
            other.GetComponent<DriveMe>().StartCoroutine(Reapwan());
            gameObject.SetActive(false);
            if (BGS)
            {
                BGS.PointPlay();
            }

        }



    }

    IEnumerator Reapwan()
    {
        yield return new WaitForSeconds(10.0f);
        gameObject.SetActive(true);
    }
}
