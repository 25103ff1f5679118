/*
 * Runs the in-game HUD of a driving scene: a countdown fuel timer, the choice of steering input,
 * the settings and gearing panels, car option toggles, ad calls and scene changes. Start resets
 * several PlayerPrefs toggles, hides the alerts, applies the sound preferences, shows the banner
 * ad, starts GoTimer and picks the control scheme. GoTimer lowers TimeS each second, and at zero
 * it shows the low-fuel alert and freezes the game with Time.timeScale = 0. DoubleFuel and ReFuel
 * check that the network can be reached, then unfreeze the game, reset TimeS from temptime and
 * restart the timer, or else show the no-internet alert.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playarea : MonoBehaviour
{

	public Canvas Setting, Gearing, pause;

	public RawImage AbsON, TcON, Rear, Auto;
	public Texture abs1;  
	public Texture abs2; 
	public Texture tc1;  
	public Texture tc2;
	public Texture rear1; 
	public Texture FXF;     
	public Texture Front;     
	public Texture auto1;    
	public Texture none;
	public Texture offroad;
	/// <summary>
	/// Each flag is true while its panel is closed and is flipped on every click, so the next click
	/// does the opposite action.
	/// </summary>
	private bool set, gear;
	public Animation settin12, gearing12;
	public Button pause123,gas123,brack123,setting123,gearing123;
    public Texture[] BoosterT;

    public Text Timer;
    /// <summary>
    /// Seconds of fuel left, counted down by GoTimer and shown by Update as mm:ss.
    /// </summary>
    public int TimeS;

    /// <summary>
    /// Starting fuel time taken from TimeS in Start; ReFuel restores TimeS to it and DoubleFuel to
    /// twice it.
    /// </summary>
    private int temptime;

    public Canvas LowFuelAlert;
   	public Canvas NoInternetAlert;
   	public Canvas GameOverAlert;

   	public GameObject Joystick;
   	public RawImage steer;

    public RawImage left;
    public RawImage right;
	// Use this for initialization
    

	void Start () {
        // This must be saved before GoTimer starts lowering TimeS, or a refuel would restore an
        // already reduced value.
        temptime = TimeS;
        // Resets the keys that the option handlers toggle, so every scene starts each option at
        // state 0.
        PlayerPrefs.SetInt ("auto0",0);
        PlayerPrefs.SetInt ("tc0",0);
        PlayerPrefs.SetInt ("abs1",0);
        PlayerPrefs.SetInt ("rear0",0);
        PlayerPrefs.SetInt ("plane",0);
        set = true;
        gear = true;
        pause.enabled = false;

        LowFuelAlert.enabled = false;

        VolumeONOFF ();
        VolumeONOFF1 ();

        // The ad object is found by name, and the ad calls are skipped if it or its component is
        // missing; the same pattern repeats in the handlers below.
        GameObject gObj_add = GameObject.Find ("Add");
		if (gObj_add) {
			GoogleMobileAdsDemoScript AddScript = gObj_add.GetComponent<GoogleMobileAdsDemoScript> ();
			if (AddScript) {
				AddScript.showB ();
				AddScript.HideBT();
			}
		}

		// Started by name so that StopCoroutine("GoTimer") can stop it.
		StartCoroutine ("GoTimer");

		NoInternetAlert.enabled = false;
		GameOverAlert.enabled = false;

		ChooseControl ();
	}
	
    public void ChooseControl(){

        // Value 1 shows the left and right buttons, 2 shows none of the steering controls, 3 shows
        // the joystick, and 4 shows the wheel and enables SteeringWheel. Any other value,
        // including 0 when the key is unset, leaves the scene as it is.
        int Stearing = PlayerPrefs.GetInt ("Input_Controllers");

        if (Stearing == 1) 
		{ 
			steer.enabled = false; 
            left.enabled = true;
            right.enabled = true;
            Joystick.SetActive(false);
			this.GetComponent<SteeringWheel>().enabled = false;  
		}
		else if (Stearing == 2) 
		{
			steer.enabled = false; 
            left.enabled = false;
            right.enabled = false;
            Joystick.SetActive(false);
            this.GetComponent<SteeringWheel>().enabled = false;
		}
		else if (Stearing == 3) 
		{ 
			steer.enabled = false;
            left.enabled = false;
            right.enabled = false;
			Joystick.SetActive(true); 
            this.GetComponent<SteeringWheel>().enabled = false;
            StartCoroutine ("joystrickdelay");
		}
		else if (Stearing == 4) 
		{ 
			steer.enabled = true; 
            left.enabled = false;
            right.enabled = false;
			Joystick.SetActive(false); 
            this.GetComponent<SteeringWheel>().enabled = true;
		}

    }

	/// <summary>
	/// Turns the joystick off and back on after 0.01 seconds of scaled time.
	/// </summary>
	IEnumerator joystrickdelay()
	{
		Joystick.SetActive(false);
		yield return new WaitForSeconds(0.01f);
		Joystick.SetActive(true);
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so the countdown also halts whenever timeScale is 0.
	/// Example: TimeS 120 shows 02:00 and, after one second, 01:59. Only an exact 0 triggers the
	/// alert, so a TimeS starting at 0 or below keeps counting down with no alert.
	/// </summary>
	IEnumerator GoTimer()
    {
        while (true) {
           
            yield return new WaitForSeconds(1);
            TimeS--;

            if (TimeS == 0) {
            	
                StopCoroutine ("GoTimer");
                LowFuelAlert.enabled = true;
                Time.timeScale = 0;
            }
        }
    }

    /// <summary>
    /// A "soundImage" of 1 means play-area music off; either way the background music is stopped
    /// first. An unset key reads as 0, so the music plays.
    /// </summary>
    void VolumeONOFF()
    {
        int soundImg = PlayerPrefs.GetInt ("soundImage");

        if (soundImg != 1) {
            GameObject gObj_forSound = GameObject.Find ("forSound");
            if (gObj_forSound) {
                BGSound bgScript = gObj_forSound.GetComponent<BGSound> ();
                if (bgScript) {
                    bgScript.bgStop ();
                    bgScript.PlayAreaPlay ();
                }
            }
        } else {
            GameObject gObj_forSound = GameObject.Find ("forSound");
            if (gObj_forSound) {
                BGSound bgScript = gObj_forSound.GetComponent<BGSound> ();
                if (bgScript) {
                    bgScript.bgStop ();
                    bgScript.PlayAreaStop ();
                }
            }
        }
    }    

    /// <summary>
    /// Same rule for the engine sound, using "soundImage1".
    /// </summary>
    void VolumeONOFF1()
    {
        int soundImag1 = PlayerPrefs.GetInt ("soundImage1");
        if (soundImag1 != 1) {
            GameObject gObj_forSound = GameObject.Find ("forSound");
            if (gObj_forSound) {
                BGSound bgScript = gObj_forSound.GetComponent<BGSound> ();
                if (bgScript) {
                    bgScript.StartCarEngineSound ();
                }
            }
        } else {
            GameObject gObj_forSound = GameObject.Find ("forSound");
            if (gObj_forSound) {
                BGSound bgScript = gObj_forSound.GetComponent<BGSound> ();
                if (bgScript) {
                    bgScript.StopCarEngineSound ();
                }
            }
        }
    }
	void Update(){

		// Example: TimeS 125 gives 2 and 5, shown as "02:05".
		int minutes = TimeS / 60;
		int seconds = TimeS % 60;
		Timer.text = minutes.ToString("00")  + ":" + seconds.ToString("00");
	}


	void ClickSound()
    {
        // The click effect plays unless "sound2" is 1.
        int sou2 = PlayerPrefs.GetInt ("sound2");
        if (sou2 != 1) {         
            GameObject gObj_forSound = GameObject.Find ("forSound");
            if (gObj_forSound) {
                BGSound bgScript = gObj_forSound.GetComponent<BGSound> ();
                if (bgScript) {
                    bgScript.BTEffect ();
                }
            }
        }
    }



	public void DoubleFuel(){

		ClickSound ();
		// The game stays frozen until the connection check succeeds.
		LowFuelAlert.enabled = false;
		StartCoroutine ("checkInternetConnection");
	}

	IEnumerator checkInternetConnection(){
        // The request only checks that the network can be reached; a null error counts as success.
        WWW www = new WWW("http://google.com");
		yield return www;

		if(www.error == null){
			// Time is unfrozen before GoTimer restarts, because its scaled wait would not advance
			// at timeScale 0.
			Time.timeScale = 1;
			// Example: with temptime 90, TimeS becomes 180.
			TimeS = temptime * 2;
			StartCoroutine ("GoTimer");

			GameObject gObj_add = GameObject.Find ("Add");
			if (gObj_add) {
				GoogleMobileAdsDemoScript AddScript = gObj_add.GetComponent<GoogleMobileAdsDemoScript> ();
				if (AddScript) {
					AddScript.showIV ();
				}
			}

		}
		else{
            // On failure timeScale stays 0 and the low-fuel alert is already hidden, so only this
            // alert is shown.
            NoInternetAlert.enabled = true;
		}
		StopCoroutine("checkInternetConnection");
	}

	/// <summary>
	/// Same as DoubleFuel, but TimeS is restored only to temptime.
	/// </summary>
	public void ReFuel(){

		ClickSound ();
		LowFuelAlert.enabled = false;
		StartCoroutine ("checkInternetConnection123");
	}

	IEnumerator checkInternetConnection123(){
        WWW www = new WWW("http://google.com");
		yield return www;

		if(www.error == null){
			Time.timeScale = 1;
			TimeS = temptime;
			StartCoroutine ("GoTimer");

			GameObject gObj_add = GameObject.Find ("Add");
			if (gObj_add) {
				GoogleMobileAdsDemoScript AddScript = gObj_add.GetComponent<GoogleMobileAdsDemoScript> ();
				if (AddScript) {
					AddScript.showIV ();
				}
			}
		}
		else{
           NoInternetAlert.enabled = true;
		}
		StopCoroutine("checkInternetConnection");
	}

	public void OkClick(){

		ClickSound ();
		// Sets the "Home" flag and unfreezes time before loading Splash, so the next scene does
		// not start frozen.
		PlayerPrefs.SetInt ("Home", 1);
		Time.timeScale = 1;

		GameObject gObj_add = GameObject.Find ("Add");
		if (gObj_add) {
			GoogleMobileAdsDemoScript AddScript = gObj_add.GetComponent<GoogleMobileAdsDemoScript> ();
			if (AddScript) {
				AddScript.showIV ();
			}
		}

		Application.LoadLevel ("Splash");
	}

	public void MoreGame(){

		ClickSound ();

		GameObject gObj_add = GameObject.Find ("Add");
		if (gObj_add) {
			GoogleMobileAdsDemoScript AddScript = gObj_add.GetComponent<GoogleMobileAdsDemoScript> ();
			if (AddScript) {
				AddScript.MoreGamesLink();
			}
		}
	}

	public void RateUS(){

		ClickSound ();

		GameObject gObj_add = GameObject.Find ("Add");
		if (gObj_add) {
			GoogleMobileAdsDemoScript AddScript = gObj_add.GetComponent<GoogleMobileAdsDemoScript> ();
			if (AddScript) {
				AddScript.RateUsLink();
			}
		}
	}

	public void SettingClick(){
		
		// Opening settings always hides the gearing panel first. While settings are open, the
		// pause, gearing, gas and brake buttons are disabled, and closing them re-enables those
		// buttons.
		Gearing.enabled = false;
		ClickSound ();

		if (set) {
			Setting.enabled = true;
			settin12.Play();
            pause123.interactable = false;
            gearing123.interactable = false;
            gas123.interactable = false;
            brack123.interactable = false;

			set = false;
		} else {
			Setting.enabled = false;
            pause123.interactable = true;
            gearing123.interactable = true;
            gas123.interactable = true;
            brack123.interactable = true;

			set = true;
		}




	}

	public void GearingClick(){

		// Mirror of SettingClick: the gearing panel locks the pause, settings, gas and brake
		// buttons.
		Setting.enabled = false;
		ClickSound ();

		if (gear) {

			Gearing.enabled = true;
			gearing12.Play();
            pause123.interactable = false;
            setting123.interactable = false;
            gas123.interactable = false;
            brack123.interactable = false;

			gear = false;
		} else {
			

			Gearing.enabled = false;
           
            pause123.interactable = true;
            setting123.interactable = true;
            gas123.interactable = true;
            brack123.interactable = true;

			gear = true;
		}

	}

	////Setting

	public void ABSClick(){
		// A car tagged UserCar with a DriveMe component must exist. ABS on sets brakeTorque to
		// 1500 and off sets it to 1000; a stored value other than 0 or 1 only plays the click.
		GameObject player = GameObject.FindWithTag ("UserCar");
		DriveMe user = player.GetComponent<DriveMe>();

		ClickSound ();

		int abs = PlayerPrefs.GetInt ("abs1");

		if (abs == 0) {
			AbsON.texture = abs2;
			PlayerPrefs.SetInt ("abs1", 1);

			user.brakeTorque = 1500f;

		} else if (abs == 1) {
			AbsON.texture = abs1;
			PlayerPrefs.SetInt ("abs1", 0);
			user.brakeTorque = 1000f;

		}

	}

	public void TCClick(){
        GameObject player = GameObject.FindWithTag ("UserCar");
        DriveMe user = player.GetComponent<DriveMe>();

		ClickSound ();
		// A "tc0" of 0 turns traction control on with topSpeed 70; any other value turns it off
		// with topSpeed 100.
		int tc = PlayerPrefs.GetInt ("tc0");

		if (tc == 0) {
			TcON.texture = tc2;
			PlayerPrefs.SetInt ("tc0", 1);
			user.topSpeed = 70f;
		} else {
			TcON.texture = tc1;
			PlayerPrefs.SetInt ("tc0", 0);
			user.topSpeed = 100f;
		}


	}

	public void RearClick(){

		ClickSound ();
		// Cycles "rear0" 0→1→2→0, showing FXF, Front, then rear1; only the image and the stored
		// value change.
		int rea = PlayerPrefs.GetInt ("rear0");

		if (rea==0) {
			Rear.texture = FXF;
			PlayerPrefs.SetInt ("rear0", 1);
		} else if (rea==1) {
			Rear.texture = Front;
			PlayerPrefs.SetInt ("rear0", 2);
		} else if (rea==2) {
			Rear.texture = rear1;
			PlayerPrefs.SetInt ("rear0", 0);
		}
       
	}

	public void AutoClick(){

		ClickSound ();

		// Cycles "auto0" 0→1→2→0 and overwrites "rear0" to 1, then 0, then 0, without updating the
		// Rear image.
		int auto = PlayerPrefs.GetInt ("auto0");

		if (auto == 0) {
			Auto.texture = offroad;     
			PlayerPrefs.SetInt ("auto0", 1);
			PlayerPrefs.SetInt ("rear0", 1);
		} else if (auto == 1) {
			Auto.texture = none;    
			PlayerPrefs.SetInt ("auto0", 2);
			PlayerPrefs.SetInt ("rear0", 0);
		} else if (auto == 2) {
			Auto.texture = auto1;      
			PlayerPrefs.SetInt ("auto0", 0);
			PlayerPrefs.SetInt ("rear0", 0);
		}

	}

	public void RestartClick(){

		ClickSound ();
		// Restart and Cancel both unfreeze time and reload Main.
		Time.timeScale = 1;

		Application.LoadLevel ("Main");

	}

	public void CancleClick(){

		ClickSound ();
		Time.timeScale = 1;
		Application.LoadLevel ("Main");	

	}

	public void RepairClick(){

		ClickSound ();

		GameObject player = GameObject.FindWithTag("UserCar");
		// Repair is handed to the CarDamage2 component on the UserCar object.
		CarDamage2 user = player.GetComponent<CarDamage2>();
		user.RepairCAR();

	}

	public void PlaneClick(){

		ClickSound ();
        GameObject player = GameObject.FindWithTag("UserCar");
        DriveMe user = player.GetComponent<DriveMe>();
        user.PlaneTakeClick();

       
	}

    public void SettingGearDisable(){

        ClickSound ();

        // Only the button images are hidden while DriveMe.IsFlyCar is true; the buttons stay
        // interactable.
        if (DriveMe.IsFlyCar == true) {
            setting123.image.enabled = false;
            gearing123.image.enabled = false;
        } else {
            setting123.image.enabled = true;
            gearing123.image.enabled = true;
        }
    }
	//Pause

	public void PauseClick(){
		ClickSound ();
		// A timeScale of 0 also halts GoTimer, so fuel does not drain while paused.
		Time.timeScale = 0;
		pause.enabled = true;
	}

	public void HomeClick(){
		ClickSound ();
		// Unlike OkClick, this shows both the banner and the interstitial and leaves the "Home"
		// flag unset.
		Time.timeScale = 1;

		GameObject gObj_add = GameObject.Find ("Add");
		if (gObj_add) {
			GoogleMobileAdsDemoScript AddScript = gObj_add.GetComponent<GoogleMobileAdsDemoScript> ();
			if (AddScript) {
				AddScript.showB ();
				AddScript.showIV();
			}
		}

		Application.LoadLevel ("Splash");
	}

	public void ResumeClick(){
		ClickSound ();
		// Undoes PauseClick.
		Time.timeScale = 1;
		pause.enabled = false;
	}

}
