using UnityEngine;

/// <summary>
/// The wheel of input mode 4, on the main camera beside playarea, which enables it. A press inside
/// the wheel image (playarea.steer) and a drag turn the wheel round its centre, up to
/// maximumSteeringAngle either way; on release it springs back to centre. The car's DriveMe gets the
/// steering: currentsteer up to 30 degrees, left negative.
/// </summary>
public class SteeringWheel : MonoBehaviour
{
	public float maximumSteeringAngle = 90f;
	public float wheelAngle;

	bool wheelBeingHeld;
	bool pointerWasDown;
	float pressAngle;

	void Update ()
	{
		RectTransform wheel = GetComponent<playarea>().steer.rectTransform;
		Vector2 offset = (Vector2)Input.mousePosition - (Vector2)wheel.position;
		// The pointer's angle clockwise from the wheel's top.
		float pointerAngle = Mathf.Atan2(offset.x, offset.y) * Mathf.Rad2Deg;
		bool pointerDown = Input.GetMouseButton(0);

		if (pointerDown && !pointerWasDown)
		{
			wheelBeingHeld = Mathf.Abs(offset.x) <= wheel.rect.width / 2 && Mathf.Abs(offset.y) <= wheel.rect.height / 2;
			pressAngle = pointerAngle;
		}
		pointerWasDown = pointerDown;

		if (pointerDown && wheelBeingHeld)
		{
			wheelAngle = Mathf.Clamp(Mathf.DeltaAngle(pressAngle, pointerAngle), -maximumSteeringAngle, maximumSteeringAngle);
		}
		else
		{
			wheelBeingHeld = false;
			wheelAngle = 0;
		}

		// A wheel turned right shows a clockwise, negative z, turn.
		wheel.rotation = Quaternion.Euler(0, 0, -wheelAngle);

		DriveMe car = GameObject.FindWithTag("UserCar").GetComponent<DriveMe>();
		car.currentsteer = wheelAngle / maximumSteeringAngle * 30f;
		car.leftCheck = wheelAngle < 0;
		car.rightCheck = wheelAngle > 0;
	}
}
