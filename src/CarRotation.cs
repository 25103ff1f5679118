/*
 * Spins this object about its own up axis while rotate1 is true; Start sets the global time scale
 * back to 1.
 */
using UnityEngine;

public class CarRotation : MonoBehaviour {

    public float rotationDegreesPerSecond = 10f;
    public float rotationDegreesAmount = 20f;

    float totalRotation = 10f;
    float degreesPerSecond = 20f;

    public bool rotate1 = true;
    // Use this for initialization
    void Start () {
        Time.timeScale = 1;                                              
    }

    // Update is called once per frame
    void Update () {
        if (rotate1 == true)
        {
            SwingOpen();
        }	
	}

    void SwingOpen()
    {
        // The turn rate comes from rotationDegreesAmount, 20 degrees per second by default, and
        // deltaTime keeps it independent of frame rate.
        transform.RotateAround(transform.position, transform.up, Time.deltaTime * rotationDegreesAmount);
        totalRotation += Time.deltaTime * degreesPerSecond;
    }

}
