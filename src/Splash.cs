/*
 * Runs the title menu. It sets up sound keys on first launch and restores the music state and icon
 * from PlayerPrefs. It shows a banner through the ad component on Add and shows a rate prompt
 * until the player rates. Music state lives in sound1, allSound and soundImage: musicOnOff writes
 * them and VolumeONOFF reads soundImage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Splash : MonoBehaviour 
{
	public RawImage MusicOnOff;
	public Texture[] MusicT;
	public Canvas RateAlert;
	public Canvas control;

	void Start()
	{
		control.enabled = false;
		int fCheck = PlayerPrefs.GetInt ("FCheck");
		// On first launch musicOnOff stops the music and sets all three keys to 1. The resets
		// below put sound1 and soundImage back to 0, so VolumeONOFF then starts the music with
		// icon MusicT[0].
		if(fCheck == 0)
		{
			musicOnOff();
			
			PlayerPrefs.SetInt("FCheck",50);
			PlayerPrefs.SetInt("sound1",0);
            PlayerPrefs.SetInt("soundImage", 0);
        }
        
        int allSound= PlayerPrefs.GetInt ("allSound");
		// In this file allSound is only ever written as 1, so once it is set every start reapplies
		// the saved state.
		if(allSound==1){
			VolumeONOFF ();
		}

		StartCoroutine("DisplayAdds");
		int rate = PlayerPrefs.GetInt ("Rate");
		if(rate==0) {
			RateAlert.enabled = true;
		} else {
			RateAlert.enabled = false;
		}
	}
	void ClickSound(){
		int Sound= PlayerPrefs.GetInt ("sound2");
		if(Sound != 1){
			
			GameObject BGobj = GameObject.Find("forSound");
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			BGsound.BTEffect();
		}
		
	}
	
	IEnumerator DisplayAdds()
	{
		yield return new WaitForSeconds(0.01f);
		GameObject ADD = GameObject.Find("Add");
		GoogleMobileAdsDemoScript add = ADD.GetComponent<GoogleMobileAdsDemoScript>();
		add.showB ();
	}

	
	
	/// <summary>
	/// Toggles on sound1. When it is 0 the music stops and MusicT[1] shows. Any other value plays
	/// the music and shows MusicT[0]. soundImage is set to match.
	/// </summary>
	public void musicOnOff(){
		ClickSound();
		
		int SValue = PlayerPrefs.GetInt("sound1");
		
		if(SValue == 0)
		{
		    GameObject BGobj = GameObject.Find("forSound");
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			BGsound.bgStop();
			BGsound.PlayAreaStop();
			
			MusicOnOff.texture = MusicT[1];
			
			PlayerPrefs.SetInt("sound1",1);
			PlayerPrefs.SetInt("allSound",1);
			PlayerPrefs.SetInt("soundImage",1);
		}
		else
		{
			GameObject BGobj = GameObject.Find("forSound");
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			BGsound.bgPlay();	
			BGsound.PlayAreaStop();
			
			MusicOnOff.texture = MusicT[0];
			
			PlayerPrefs.SetInt("sound1",0);
			PlayerPrefs.SetInt("allSound",1);
			PlayerPrefs.SetInt("soundImage",0);
		}
	}
	
	/// <summary>
	/// Applies the saved soundImage without changing it: 1 means music off, and any other value
	/// means music on.
	/// </summary>
	void VolumeONOFF(){
		int SValue = PlayerPrefs.GetInt("soundImage");
		if(SValue != 1)
		{		 
			GameObject BGobj = GameObject.Find("forSound");
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			BGsound.bgPlay();	
			BGsound.PlayAreaStop();
			
			MusicOnOff.texture = MusicT[0];
		}
		else
		{		    
			GameObject BGobj = GameObject.Find("forSound");
			BGSound BGsound = BGobj.GetComponent<BGSound>();
			BGsound.bgStop();
			BGsound.PlayAreaStop();
			
			MusicOnOff.texture = MusicT[1];
		}
	}
	
	
	private void Update()
	{
	}
		
	public void Play()
	{
		ClickSound();
		Application.LoadLevel("Loading");
	}
	
	public void RateUS()
	{
		ClickSound();
		GameObject ADD = GameObject.Find("Add");
		GoogleMobileAdsDemoScript add = ADD.GetComponent<GoogleMobileAdsDemoScript>();
		add.RateUsLink ();
	}
	
	public void MoreGame()
	{
		ClickSound();
		GameObject ADD = GameObject.Find("Add");
		GoogleMobileAdsDemoScript add = ADD.GetComponent<GoogleMobileAdsDemoScript>();
		add.MoreGamesLink ();
	}
	
	public void Exit()
	{
		ClickSound();
		Application.Quit();
	}
	
	/// <summary>
	/// Rate set to 1 keeps the prompt hidden on later starts. RateLaterClick leaves Rate at 0, so
	/// the prompt comes back.
	/// </summary>
	public  void RateClick(){
		ClickSound ();
		PlayerPrefs.SetInt ("Rate", 1);
	    GameObject ADD = GameObject.Find("Add");
		GoogleMobileAdsDemoScript add = ADD.GetComponent<GoogleMobileAdsDemoScript>();	
		add.RateUsLink ();
		RateAlert.enabled = false;
	}
	
	public void RateLaterClick(){
		ClickSound ();
		RateAlert.enabled = false;
	}

	public void ContolClick(){
		control.enabled = true;
	}
	/// <summary>
	/// Closing the controls panel also calls showI on the ad component, so Add must exist.
	/// </summary>
	public void ContolClickClose(){
		GameObject ADD = GameObject.Find ("Add");
		GoogleMobileAdsDemoScript add = ADD.GetComponent<GoogleMobileAdsDemoScript> ();
		add.showI ();
		control.enabled = false;
	}
	
	public void PrivacyPolicyClick(){
		Application.OpenURL ("http://studio.example/privacy_policy.php");
	}
}
