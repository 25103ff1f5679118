/*
 * Camera that follows the car picked by the stored selectedCar index. Start enables only that car
 * and snaps onto it. FixedUpdate sets the target yaw and the field of view from the car's
 * velocity. LateUpdate then eases yaw and height toward those targets and places the camera
 * distance units behind the car. CamClick steps through four fixed height and distance presets.
 */
using UnityEngine;


// 차의 뒤를 따라가는 카메라 스크립트

public class CamHandle : MonoBehaviour {


    public float distance = 6.4f;
    public float height = 1.4f;
    public float rotationDamping = 1.0f;
    public float heightDamping = 2.0f;
    public GameObject[] UserCar;

    float zoomRacio = 0.5f;
    float DefaultFOV = 60;

    Vector3 rotationVector;
    int camint;
    int selectedCar;

    void Start()
    {
        selectedCar = PlayerPrefs.GetInt("selectedCar");

        foreach (GameObject car in UserCar)
        {
            car.SetActive(false);
        }

        // The stored index must lie within UserCar, or this throws.
        UserCar[selectedCar].SetActive(true);

        transform.position = UserCar[selectedCar].transform.position;
        transform.rotation = UserCar[selectedCar].transform.rotation;

    }

    void LateUpdate()
    {




        float wantedRotationAngle = rotationVector.y;
                float wantedHeight = UserCar[selectedCar].transform.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damping times deltaTime is the lerp fraction per frame, so a larger damping value
        // catches up faster.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = UserCar[selectedCar].transform.position;
        // Moves back along the eased yaw only, so the car's pitch and roll do not swing the
        // camera.
        transform.position -= currentRotation * Vector3.forward * distance;

        //set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);


        transform.LookAt(UserCar[selectedCar].transform);

    }

    void FixedUpdate()
    {

        // Local z velocity below -0.3 means the car is reversing, and the target yaw turns 140
        // degrees to look from another side.
        if (UserCar[selectedCar].transform.InverseTransformDirection(UserCar[selectedCar].GetComponent<Rigidbody>().velocity).z < -0.3)
        {
            rotationVector.y = UserCar[selectedCar].transform.eulerAngles.y + 140;
        }
        else
        {
            rotationVector.y = UserCar[selectedCar].transform.eulerAngles.y;
        }

        float speed = UserCar[selectedCar].GetComponent<Rigidbody>().velocity.magnitude;
        // At 20 units per second, the field of view is 60 + 20 × 0.5 = 70.
        GetComponent<Camera>().fieldOfView = DefaultFOV + speed * zoomRacio;
    }



    public void CamClick()
    {
        // camint starts at 0, so the first click gives 3.0/4.5; the starting 1.4/6.4 does not come
        // back.
        if (camint == 0)
        {
            height = 3.0f;
            distance = 4.5f;
            camint = 1;

        }
        else if (camint == 1)
        {
            height = 2.0f;
            distance = 3.5f;
            camint = 2;


        }
        else if (camint == 2)
        {
            height = 2.8f;
            distance = 4.4f;
            camint = 3;

        }
        else if (camint == 3)
        {
            height = 1.7f;
            distance = 4.4f;
            camint = 0;

        }
    }


}
