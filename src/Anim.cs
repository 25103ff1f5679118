/*
 * Stops the body's motion at start, spawns a TirePop prefab from Resources at its position and
 * destroys that copy after ten seconds, then one second later returns the body to gravity-driven
 * physics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Anim : MonoBehaviour
{
    void Start()
    {        
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        StartCoroutine(GravityAplyer());

        GameObject myGameObject = Instantiate(Resources.Load("TirePop"), transform.position, Quaternion.identity) as GameObject;

        Destroy(myGameObject, 10f);
    }
   
    IEnumerator GravityAplyer()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;
    }
}
