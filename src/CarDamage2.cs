/*
 * RepairCAR plays the "Take 001" animation forward, turns every Wings object back on, resets the
 * DriveMe fan flags, sets each child Fan's Check to 0 and asks DriveMe to reset its plane image.
 */
using UnityEngine;

public class CarDamage2 : MonoBehaviour {
    public GameObject[] Wings;

    public void RepairCAR()
    {
        gameObject.GetComponent<Animation>()["Take 001"].speed = 1f;
        gameObject.GetComponent<Animation>().Play("Take 001");

        foreach (GameObject wing in Wings)
        {
            wing.SetActive(true);
        }

        GetComponent<Animation>().Play();

        GetComponent<DriveMe>().IsMainFan = false;
        GetComponent<DriveMe>().IsFan = true;
        Fan[] fans = GetComponentsInChildren<Fan>();
        foreach (Fan fan in fans)
        {
            fan.Check = 0;
        }

        GetComponent<DriveMe>().ResetPlaneImage();

    }

}
