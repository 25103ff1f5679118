/*
 * Runs the control-selection screen. Each button stores a scheme number under Input_Controllers
 * and opens the Loading scene, and back returns to ChooseLevel. Every button plays a click through
 * the BGSound on forSound unless sound2 is 1.
 */
using UnityEngine;

public class S_Controller : MonoBehaviour 
{
		
	void Start () 
	{
		// Defaults the scheme to 4, the value wheel stores, so leaving through back keeps 4 saved.
		PlayerPrefs.SetInt("Input_Controllers",4);

	}


	public void button(){
		// A missing sound2 reads as 0, so the click plays by default, and forSound must then be in
		// the scene.
		int Sound= PlayerPrefs.GetInt ("sound2");
		if(Sound!=1){
			GameObject BGobj = GameObject.Find("forSound");
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			BGsound.BTEffect();
		}

		// Values used: 1 button, 2 acceleration, 3 joystick, 4 wheel. The Loading scene then moves
		// on to Main.
		PlayerPrefs.SetInt("Input_Controllers",1);
		Application.LoadLevel("Loading");
	}
	
	public void acceleration(){
		int Sound= PlayerPrefs.GetInt ("sound2");
		if(Sound!=1){
			GameObject BGobj = GameObject.Find("forSound");
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			BGsound.BTEffect();
		}

		PlayerPrefs.SetInt("Input_Controllers",2);
		Application.LoadLevel("Loading");
	}

	public void joystick(){
		int Sound= PlayerPrefs.GetInt ("sound2");
		if(Sound!=1){
			GameObject BGobj = GameObject.Find("forSound");
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			BGsound.BTEffect();
		}

		PlayerPrefs.SetInt("Input_Controllers",3);
		Application.LoadLevel("Loading");
	}

	public void wheel(){
		int Sound= PlayerPrefs.GetInt ("sound2");
		if(Sound!=1){
			GameObject BGobj = GameObject.Find("forSound");
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			BGsound.BTEffect();
		}

		PlayerPrefs.SetInt("Input_Controllers",4);
		Application.LoadLevel("Loading");
	}


	public void back() {
		int Sound= PlayerPrefs.GetInt ("sound2");
		if(Sound!=1){
			GameObject BGobj = GameObject.Find("forSound");
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			BGsound.BTEffect();
		}
		Application.LoadLevel("ChooseLevel");

	}
}
