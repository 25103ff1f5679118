using UnityEngine;

public class CarDamage2 : MonoBehaviour {
    public GameObject[] Wings;

    public void RepairCAR()
    {
        // Forces forward playback of the clip before playing it.
        gameObject.GetComponent<Animation>()["Take 001"].speed = 1f;
        gameObject.GetComponent<Animation>().Play("Take 001");

        foreach (GameObject i in Wings)
        {
            i.SetActive(true);
        }

        GetComponent<Animation>().Play();

        // Fan state is reset on DriveMe and every child Fan before the image refresh.
        GetComponent<DriveMe>().IsMainFan = false;
        GetComponent<DriveMe>().IsFan = true;
        Fan[] i1 = GetComponentsInChildren<Fan>();
        foreach (Fan i2 in i1)
        {
            i2.Check = 0;
        }

        GetComponent<DriveMe>().ResetPlaneImage();

    }

}
