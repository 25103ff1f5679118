/*
 * Drives a car through rear-wheel motor torque and front-wheel steer angles, and can switch it
 * into a flight mode that moves it forward on its own and steers it by a joystick. UI handlers set
 * drive and steer flags that Update hands to RunCar each frame. PlaneTakeClick opens the wings and
 * sets IsFan; at 43 km/h Update turns gravity off, sets the static IsFlyCar and starts
 * StartSkyFly, which arms IsTriger after 3 s. Flight ends when the wings close, when the armed car
 * hits a CITY-tagged object, or when the main fan breaks. Engine sound state goes to a BGSound on
 * the object named forSound.
 */
using UnityEngine;
using System.Collections;
 
public class DriveMe : MonoBehaviour  {
 
	/// <summary>
	/// Steer angle in degrees for both front wheels: joystick x times 20 in input mode 3, a
	/// speed-based angle in mode 1, and 0 while flying.
	/// </summary>
	public float currentsteer;
	/// <summary>
	/// Speed in km/h (rigidbody m/s times 3.6), refreshed by RunCar; at 43 or more with wings out
	/// the car takes off.
	/// </summary>
	public float speed;
	public Vector3 Center;
  
	/// <summary>
	/// Forward and reverse drive flags from the pedal buttons and the boost; RunCar treats them
	/// like the up and down keys.
	/// </summary>
	bool forCheck=false;
	bool revCheck=false;

	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;
	public WheelCollider RearRightWheel;

	public Transform  JoyObject;
	public GameObject CamObject;

	public bool IsFan=false;
	/// <summary>
	/// Static, so it survives a scene reload; Start clears it for that reason.
	/// </summary>
	public static bool IsFlyCar=false;

	/// <summary>
	/// Set by StartSkyFly 3 s after takeoff; until then crash landings and auto-levelling are off.
	/// </summary>
	bool IsTriger=false;
	/// <summary>
	/// Set by FanFlag 3 s after the wings open; only then can a fan collider hit break the fan.
	/// </summary>
	public bool DestroyFan=false;
	public bool IsMainFan=false;

	/// <summary>
	/// While true the flight speed climbs toward MoveSkySpeedMax, otherwise it sinks toward
	/// MoveSkySpeedMin.
	/// </summary>
	bool IsSpeedPlane=false;

	public UnityEngine.UI.RawImage planeimg;
	public Texture planegreen;
	public Texture planered;

	public GameObject[] particle;

	public GameObject LightB;

	WheelHit WheelHitRL;
	WheelHit WheelHitRR;
	WheelHit WheelHitFL;
	WheelHit WheelHitFR;


	/// <summary>
	/// Flight speed in units per second, stepped 0.8 per frame; the bound is checked before the
	/// step, so from 12.4 it goes to 13.2, past the max of 13.
	/// </summary>
	float MoveSkySpeed=10f;
	float MoveSkySpeedMax=13f;
	float MoveSkySpeedMin=10f;


	/// <summary>
	/// Touch button held states, read in input mode 1 alongside the arrow keys.
	/// </summary>
	public bool leftCheckB=false;
	public bool rightCheckB=false;

	/// <summary>
	/// Read in input mode 4: while either is set, currentsteer goes straight to the wheels.
	/// </summary>
	public bool leftCheck=false;
	public bool rightCheck=false;

	/// <summary>
	/// Compared with speed in km/h, but also divides velocity in m/s when speedFactor is computed.
	/// </summary>
	public float topSpeed = 50f;
	public float brakeTorque = 1500f;
	public float maxTroque = 500f;
	public float decellarationSpeed=200f;
	public float speedFactor;
	/// <summary>
	/// Steer angle limits that mode 1 interpolates between, from 30 at rest down to 5 at speed.
	/// </summary>
	private float lowspeedSteer = 30f;
	private float highspeedsteer = 5f;
	private float currentsteer1=0.02f;
  
	// Use this for initialization
	void Start () 
	{
		IsFlyCar=false;

		// Center is in the rigidbody's local space; a low value steadies the car against rollover.
		GetComponent<Rigidbody>().centerOfMass = Center;

		GameObject BGobj = GameObject.Find("forSound");
		if(BGobj)
		{
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			if(BGsound)
			{
				// The sound object gets the top speed truncated to an int.
				BGsound.MAXSPEED=(int)topSpeed;
			}
		}

		// Particles stay hidden until boost or flight turns them on.
		foreach(GameObject particle1 in particle)
		{
			particle1.SetActive(false);
		}
		LightB.SetActive(false);

	}
	void ClickSound()
	{
		// A missing key reads 0, so the click sound plays unless sound2 is exactly 1.
		int sound = PlayerPrefs.GetInt("sound2");
		if(sound!=1)
		{
			
			GameObject BGobj = GameObject.Find("forSound");
			if(BGobj)
			{
				BGSound BGsound = BGobj.GetComponent<BGSound>();
				if(BGsound)
				{
					BGsound.BTEffect();
				}
			}
		}	
	}
	/// <summary>
	/// Matches the green branch of PlaneTakeClick: particles on and the plane setting stored as 1.
	/// </summary>
	public void ResetPlaneImage()
	{
		foreach(GameObject particle1 in particle)
		{
			particle1.SetActive(true);
		}
		planeimg.texture=planegreen;
		PlayerPrefs.SetInt("plane",1);
	}

	/// <summary>
	/// For 10 s torque rises to 2000, the top speed to 100, and forward drive is forced on.
	/// </summary>
	public void BusterStart()
	{
		maxTroque=2000;
		topSpeed=100;
		forCheck=true;
		// Started by name so StopCoroutine with the same string can end it.
		StartCoroutine("BusterOff");
		foreach(GameObject particle1 in particle)
		{
			particle1.SetActive(true);
		}
	}
	IEnumerator BusterOff()
	{
		yield return new WaitForSeconds(10.0f);  
		foreach(GameObject particle1 in particle)
		{
			particle1.SetActive(false);
		}
		// Clearing forCheck also releases a gas pedal that is still held.
		forCheck=false;
		// Torque and top speed are set to fixed values 1000 and 40, not to what they were before
		// BusterStart.
		maxTroque=1000;
		topSpeed=40;	
		StopCoroutine("BusterOff");
	}
	// Update is called once per frame
	void Update () 
	{	
		// The input mode is read from PlayerPrefs every frame; mode 3 maps joystick x to steer,
		// e.g. x 1.5 gives 30 degrees.
		int currentInput = PlayerPrefs.GetInt("Input_Controllers");
		if(currentInput==3)
		{
			currentsteer=JoyObject.transform.localPosition.x*20;
		}
		if(IsFlyCar==false)
		{
			RunCar();

			if(IsFan==true && IsMainFan==false)
			{
				// Takeoff needs the wings out and the main fan intact; the rear wheels are braked
				// and unpowered so they no longer push once gravity is off.
				if(speed>=43)
				{
					GetComponent<Rigidbody>().useGravity=false;	
					StartCoroutine("StartSkyFly");
					IsFlyCar=true;
					RearLeftWheel.brakeTorque = brakeTorque;
					RearRightWheel.brakeTorque = brakeTorque;
					RearLeftWheel.motorTorque = 0;
					RearRightWheel.motorTorque = 0;
				}
			}

		}
		else
		{
			// In flight the car translates along its own forward axis, and the HUD is switched
			// from steering buttons to the joystick every frame.
			currentsteer=0;

			if(IsSpeedPlane==true)
			{
				if(MoveSkySpeed<MoveSkySpeedMax)
				{
					MoveSkySpeed+=0.8f;	
				}
			}
			else if(IsSpeedPlane==false)
			{
				if(MoveSkySpeed>MoveSkySpeedMin)
				{
					MoveSkySpeed-=0.8f;	
				}
			}
			transform.Translate(Vector3.forward*Time.deltaTime*MoveSkySpeed);

			GameObject cam = GameObject.FindWithTag("MainCamera");
			playarea hud = cam.GetComponent<playarea>();

			hud.steer.enabled= false;
			hud.left.enabled= false;
			hud.right.enabled= false;
			hud.Joystick.SetActive(true);

			float xval=JoyObject.transform.localPosition.x;
			float yval=JoyObject.transform.localPosition.y;
			// Degrees per frame, so the turn rate depends on frame rate; e.g. x 4, y -3 gives
			// pitch 1, yaw 2, roll -2.
			float yaw=xval/2;
			float roll=-1*xval/2;

			float pitch=-1*yval/3;



				transform.Rotate(pitch ,yaw, roll);
		

			// Auto-levelling runs only with the joystick centred and IsTriger armed.
			if(JoyObject.transform.localPosition.x==0)
			{
				if(JoyObject.transform.localPosition.y==0)
				{
					if(IsTriger)
					{
						float levelZ=0;
						float levelX=0;
						// Euler angles come back in 0 to 360, so a tilt such as z 350 is levelled
						// toward 360 rather than swinging the long way to 0; y is kept.
						if(transform.eulerAngles.z>180f)
						{
							levelZ=360f;
						}
						if(transform.eulerAngles.x>180f)
						{
							levelX=360f;
						}

						Vector3 levelAngles = new Vector3(levelX,   transform.eulerAngles.y, levelZ );//You can also get y in the same way I have got x and z. 
						transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, levelAngles, Time.deltaTime * 1f);	
					}
				}
			}

		}

		// Altitude is capped at 40 in both driving and flight.
		if(transform.position.y >40)
		{
			transform.position= new Vector3(transform.position.x, 40, transform.position.z);
		}
	}
	void RunCar()
	{
		GameObject BGobj = GameObject.Find("forSound");
		if(BGobj)
		{
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			if(BGsound)
			{
				// The sound gets the speed from the previous call, since speed is refreshed only
				// after this.
				BGsound.CurentSpeed=speed;
			}
		}	
			
		speed = GetComponent<Rigidbody>().velocity.magnitude*3.6f;

		// These angles are applied first; the mode 4 and mode 1 branches below overwrite them.
		FrontLeftWheel.steerAngle=currentsteer;
		FrontRightWheel.steerAngle=currentsteer;
   
		if (Input.GetKey("up")|| forCheck ) 
		{
			// If a rear wheel still spins backwards, it brakes before any forward torque is given.
			if (RearLeftWheel.rpm < -1 || RearRightWheel.rpm<-1 ) {
				RearLeftWheel.brakeTorque = brakeTorque;
				RearRightWheel.brakeTorque = brakeTorque;
			} else if(speed <= topSpeed) {
				RearLeftWheel.motorTorque = maxTroque;
				RearRightWheel.motorTorque = maxTroque;
				RearLeftWheel.brakeTorque = 0;
				RearRightWheel.brakeTorque = 0;
			}
			else
			{
				RearLeftWheel.motorTorque = 0;
				RearRightWheel.motorTorque = 0;
				RearLeftWheel.brakeTorque = decellarationSpeed;
				RearRightWheel.brakeTorque = decellarationSpeed;
			}
		}
		else if (Input.GetKey("down") || revCheck) {
			// Mirror of the forward case; speed is unsigned, so topSpeed caps reverse too.
			if (RearLeftWheel.rpm > 1 || RearRightWheel.rpm > 1) {
				RearLeftWheel.brakeTorque = brakeTorque;
				RearRightWheel.brakeTorque = brakeTorque;
			} else if(speed <= topSpeed) {
				RearLeftWheel.motorTorque = maxTroque*-1;
				RearRightWheel.motorTorque = maxTroque*-1;
				RearLeftWheel.brakeTorque = 0;
				RearRightWheel.brakeTorque = 0;
			}
			else
			{
				RearLeftWheel.motorTorque = 0;
				RearRightWheel.motorTorque = 0;
				RearLeftWheel.brakeTorque = decellarationSpeed;
				RearRightWheel.brakeTorque = decellarationSpeed;
			}
		} 
		else 
		{
			// With no drive input the car coasts against the lighter decellarationSpeed brake.
			RearLeftWheel.motorTorque = 0;
			RearRightWheel.motorTorque = 0;
			RearLeftWheel.brakeTorque = decellarationSpeed;
			RearRightWheel.brakeTorque = decellarationSpeed;
		}
		int currentInput = PlayerPrefs.GetInt("Input_Controllers");
		if(currentInput==4)
		{
			if(leftCheck )
			{
				speedFactor =GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
				currentsteer1= currentsteer;
				FrontLeftWheel.steerAngle=currentsteer1;
				FrontRightWheel.steerAngle=currentsteer1;
			}
			else if (rightCheck )
			{
				speedFactor =GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
				currentsteer1= currentsteer;
				FrontLeftWheel.steerAngle=currentsteer1;
				FrontRightWheel.steerAngle=currentsteer1;
			}
			else
			{
				FrontLeftWheel.steerAngle=0;
				FrontRightWheel.steerAngle=0;
				// Clearing currentsteer here keeps a stale angle from coming back on the next
				// press.
				currentsteer=0;
			}
		}
		else if(currentInput==1)
		{
			
			if(leftCheckB || Input.GetKey("left"))
			{
				// speedFactor is m/s over topSpeed times 2.8, clamped to 0 to 1 by Lerp; with
				// topSpeed 50 and 10 m/s it is 0.56, giving 30 + (5 - 30) * 0.56 = 16 degrees.
				speedFactor =GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
				speedFactor*=2.8f;
				currentsteer = Mathf.Lerp(this.lowspeedSteer, this.highspeedsteer,speedFactor);

				// Left steers with a negative angle and right with a positive one.
				FrontLeftWheel.steerAngle=currentsteer*-1;
				FrontRightWheel.steerAngle=currentsteer*-1;
			}
			else if (rightCheckB || Input.GetKey("right"))
			{
				speedFactor =GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
				speedFactor*=2.8f;
				currentsteer = Mathf.Lerp(this.lowspeedSteer, this.highspeedsteer,speedFactor);
				FrontLeftWheel.steerAngle=currentsteer*1;
				FrontRightWheel.steerAngle=currentsteer*1;
			}
			else
			{
				FrontLeftWheel.steerAngle=0;
				FrontRightWheel.steerAngle=0;
			}
		}

	}
	/// <summary>
	/// Gas pedal pressed: forward on, reverse off, and the engine sound set to accelerating.
	/// </summary>
	public void LiverDown()
	{
		forCheck=true;
		revCheck=false;
		GameObject BGobj = GameObject.Find("forSound");
		if(BGobj)
		{
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			if(BGsound)
			{
				BGsound.IsACCELARATING=true;
			}
		}
	}
	public void LiverUp()
	{
		GameObject BGobj = GameObject.Find("forSound");
		if(BGobj)
		{
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			if(BGsound)
			{
				BGsound.IsACCELARATING=false;
			}
		}
		forCheck=false;
		revCheck=false;
		
	}
	/// <summary>
	/// Brake pedal pressed: it drives in reverse through revCheck and turns the brake light on.
	/// </summary>
	public void BreakDown()
	{
		GameObject BGobj = GameObject.Find("forSound");
		if(BGobj)
		{
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			if(BGsound)
			{
				BGsound.IsACCELARATING=true;
			}
		}
		forCheck=false;

		revCheck=true;
		LightB.SetActive(true);
	}
	public void BreakUp()
	{
		GameObject BGobj = GameObject.Find("forSound");
		if(BGobj)
		{
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			if(BGsound)
			{
				BGsound.IsACCELARATING=false;
			}
		}
		forCheck=false;
		revCheck=false;
		LightB.SetActive(false);
	}



	/// <summary>
	/// Held-state setters for the mode 1 steer buttons.
	/// </summary>
	public void touchDownLeft()
	{
		leftCheckB=true;
	}
	public void touchUpLeft()
	{
		leftCheckB=false;
	}
	public void touchDownRight()
	{
		rightCheckB=true;
	}
	public void touchUpRight()
	{
		rightCheckB=false;
	}

	/// <summary>
	/// Statics such as IsFlyCar survive this reload, which is why Start resets them.
	/// </summary>
	public void RestartClick()
	{
		Application.LoadLevel("Main");
	}
	public void PlaneTakeClick()
	{

		ClickSound();
		// The plane setting and button colour toggle on every click; a missing key reads 0, so the
		// first click turns it green.
		int	selectPlane=PlayerPrefs.GetInt("plane");
		if(selectPlane==0)
		{
			planeimg.texture=planegreen;
			PlayerPrefs.SetInt("plane",1);
		}
		else
		{
			planeimg.texture=planered;
			PlayerPrefs.SetInt("plane",0);
		}

		if(IsFan==false)
		{
			// Opening plays the wing clip forward and starts FanFlag, which arms fan breakage
			// after 3 s.
			gameObject.GetComponent<Animation>()["Take 001"].speed = 1f;
			gameObject.GetComponent<Animation>().Play("Take 001");

			IsFan=true;
			StartCoroutine("FanFlag");
			foreach(GameObject particle1 in particle)
			{
				particle1.SetActive(true);
			}

		}
		else if(IsFan==true)
		{
			// To play the clip backward it must start at its end; from time 0 a reversed clip
			// would end at once.
			gameObject.GetComponent<Animation>()["Take 001"].speed = -1f;
			gameObject.GetComponent<Animation>()["Take 001"].time = gameObject.GetComponent<Animation>()["Take 001"].length;

			gameObject.GetComponent<Animation>().Play("Take 001");

			GetComponent<Rigidbody>().useGravity=true;
			GetComponent<Rigidbody>().isKinematic=false;

			GameObject cam = GameObject.FindWithTag("MainCamera");
			if(cam)
			{
				playarea hud = cam.GetComponent<playarea>();
				if(hud)
				{
					// ChooseControl restores the HUD controls that Update replaced with the
					// joystick.
					hud.ChooseControl();
				}
			}


			foreach(GameObject particle1 in particle)
			{
				particle1.SetActive(false);
			}
			IsFlyCar=false;
			IsFan=false;
			IsTriger=false;
			DestroyFan=false;

			StopCoroutine("StartSkyFly");
			StopCoroutine("FanFlag");

		}

	}

	/// <summary>
	/// Only CITY-tagged objects matter for both fan breakage and crash landing.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag=="CITY")
		{
			// The first contact's own collider must be tagged FAN, and DestroyFan must be armed.
			if(DestroyFan==true && collision.contacts[0].thisCollider.gameObject.tag=="FAN" )
			{
				ContactPoint contact = collision.contacts[0];
				var fx = Instantiate(Resources.Load("Sparks"),contact.point, Quaternion.identity) as GameObject;
				Destroy(fx, 1f);

				Fan wing =collision.contacts[0].thisCollider.gameObject.GetComponentInChildren<Fan>();

				foreach(GameObject particle1 in particle)
				{
					particle1.SetActive(false);
				}
				if(wing!=null)
				{
					// ItsMe may set IsMainFan on this object, so it must run before the check
					// below.
					wing.ItsMe();
				}
				// Losing the main fan drops the car out of flight but leaves the wings open.
				if(IsMainFan==true)
				{
					GetComponent<Rigidbody>().useGravity=true;
					GetComponent<Rigidbody>().isKinematic=false;
					IsFlyCar=false;
					IsFan=false;
					IsTriger=false;
					StopCoroutine("StartSkyFly");
					StopCoroutine("FanFlag");
				}

			}
			  
			// Crashing while armed lands the car like closing the wings and also turns the plane
			// button red.
			if(IsFan==true && IsFlyCar==true && IsTriger )
			{
				planeimg.texture=planered;
				PlayerPrefs.SetInt("plane",0);

				gameObject.GetComponent<Animation>()["Take 001"].speed = -1f;
				gameObject.GetComponent<Animation>()["Take 001"].time = gameObject.GetComponent<Animation>()["Take 001"].length;
				gameObject.GetComponent<Animation>().Play("Take 001");

				GetComponent<Rigidbody>().useGravity=true;
				GetComponent<Rigidbody>().isKinematic=false;

				GameObject cam = GameObject.FindWithTag("MainCamera");
				if(cam)
				{
					playarea hud = cam.GetComponent<playarea>();
					if(hud)
					{
						hud.ChooseControl();
					}
				}
				IsFlyCar=false;
				IsFan=false;
				IsTriger=false;
				DestroyFan=false;

				StopCoroutine("StartSkyFly");
				StopCoroutine("FanFlag");

				foreach(GameObject particle1 in particle)
				{
					particle1.SetActive(false);
				}

			}


		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag =="CITY")
		{
			// A trigger contact lands the car the same way, but leaves the plane button and
			// setting as they were.
			if(IsFan==true && IsFlyCar==true && IsTriger )
			{
				gameObject.GetComponent<Animation>()["Take 001"].speed = -1f;
				gameObject.GetComponent<Animation>()["Take 001"].time = gameObject.GetComponent<Animation>()["Take 001"].length;

				gameObject.GetComponent<Animation>().Play("Take 001");

				GetComponent<Rigidbody>().useGravity=true;
				GetComponent<Rigidbody>().isKinematic=false;

				GameObject cam = GameObject.FindWithTag("MainCamera");
				if(cam)
				{
					playarea hud = cam.GetComponent<playarea>();
					if(hud)
					{
						hud.ChooseControl();
					}
				}
				IsFlyCar=false;
				IsFan=false;
				IsTriger=false;
				DestroyFan=false;

				StopCoroutine("StartSkyFly");
				StopCoroutine("FanFlag");

				foreach(GameObject particle1 in particle)
				{
					particle1.SetActive(false);
				}
			}
		}  
	}
	IEnumerator StartSkyFly()
	{
		// After 3 s, with the main fan intact, the body is kinematic for 0.1 s and IsTriger is
		// armed.
		yield return new WaitForSeconds(3f);  

		if(IsMainFan==false)

		{
			GetComponent<Rigidbody>().isKinematic=true;
			IsTriger=true;
			yield return new WaitForSeconds(0.1f);  
			GetComponent<Rigidbody>().isKinematic=false;
			GetComponent<Rigidbody>().useGravity=false;	
		}
	}
	IEnumerator FanFlag()
	{
		// Fan parts can break only after this 3 s delay.
		yield return new WaitForSeconds(3f);  
		DestroyFan=true;
	}


}
