/*
 * Runs the vehicle select screen. One GOList entry is active at a time, the arrows cycle through
 * the entries with wraparound, and the index is saved as selectedCar. Entries 1 to 3 stay locked
 * behind lockCanvas until their TRUCK_n_STATUS key is nonzero. Play opens Loading only for an
 * unlocked entry.
 */
using UnityEngine;
public class choosecar : MonoBehaviour 
{

	public GameObject[] GOList;
	public int _currentID;
	int _currentID1;
	public Canvas Share;
	public Canvas lockCanvas;
	
	GameObject more;
	GameObject goS;
	
	public void BTSound()
	{		
		// Unlike the menu scripts, this skips the click when forSound or its BGSound is absent.
		GameObject SoundC = GameObject.Find("forSound");
		if(SoundC)
		{
			BGSound Sfx = SoundC.GetComponent<BGSound>();
			if(Sfx)
				Sfx.BTEffect();
		}	
	}
	
	void Start()
	{
		Time.timeScale = 1.0f;
        Share.enabled = false;
		_currentID = 0;
		PlayerPrefs.SetInt ("selectedCar", _currentID);

		foreach(GameObject GO in GOList) 
		{
			GO.SetActive(false);

		}

		// ShowID first deactivates GOList[_currentID], here 0, so GOList needs at least one entry.
		ShowID(0);
	}
	

	/// <summary>
	/// Any negative ID goes to the last entry and any ID past the end goes to the first. With four
	/// entries, -1 becomes 3 and 4 becomes 0.
	/// </summary>
	public void ShowID(int ID) {
		if(ID < 0) {
			ID = GOList.Length-1;
		}
		else if(ID > GOList.Length-1) {
			ID = 0;
		}
		
		GOList[_currentID].SetActive(false);
		_currentID = ID;
		GOList[_currentID].SetActive(true);
        // A missing TRUCK key reads 0 and counts as locked. Indices above 3 leave lockCanvas
        // unchanged.
        if (_currentID == 0)
        {
            lockCanvas.enabled = false;
        }
        else if (_currentID == 1)
        {
            if (PlayerPrefs.GetInt("TRUCK_2_STATUS") == 0) {
                lockCanvas.enabled = true;
            } else
            {
                lockCanvas.enabled = false;
            }
        }
        else if (_currentID == 2)
        {
            if (PlayerPrefs.GetInt("TRUCK_3_STATUS") == 0)
            {
                lockCanvas.enabled = true;
            }
            else
            {
                lockCanvas.enabled = false;
            }
        }
        else if (_currentID == 3)
        {
            if (PlayerPrefs.GetInt("TRUCK_4_STATUS") == 0)
            {
                lockCanvas.enabled = true;
            }
            else
            {
                lockCanvas.enabled = false;
            }
        }
	}
	

	
	public void getLeftHit()
	{
		BTSound ();
		ShowPrevious();
		// ShowPrevious has already updated _currentID through ShowID, so the new index is the one
		// saved.
		PlayerPrefs.SetInt("selectedCar", _currentID);
	}
	
	public void getRightHit()
	{
		BTSound ();
		ShowNext();
		PlayerPrefs.SetInt("selectedCar", _currentID);
	}
	
	private void ShowNext()
	{
		 _currentID1 ++;
		ShowID (_currentID+1);
	}
	
	private void ShowPrevious()
	{
		 _currentID1 --;
		ShowID(_currentID - 1);
	}
	
	public void getPlayHit()
	{
        BTSound();
        
		
		// A locked entry returns before saving or loading, and index 0 is always playable. Indices
		// above 3 reach only the final save and load no scene.
		if (_currentID == 0)
		{
            
			PlayerPrefs.SetInt("selectedCar", _currentID);
            Application.LoadLevel("Loading");
        }
		else if(_currentID==1)
		{
			if(PlayerPrefs.GetInt("TRUCK_2_STATUS")==0)
			{
				return;
			}
            
			PlayerPrefs.SetInt("selectedCar", _currentID);
            Application.LoadLevel("Loading");
        }
		else if(_currentID==2)
		{

			if(PlayerPrefs.GetInt("TRUCK_3_STATUS")==0)
			{
				return;
			}

            PlayerPrefs.SetInt("selectedCar", _currentID);
            Application.LoadLevel("Loading");
        }

        else if (_currentID == 3)
        {

            if (PlayerPrefs.GetInt("TRUCK_4_STATUS") == 0)
            {
                return;
            }

            PlayerPrefs.SetInt("selectedCar", _currentID);
            Application.LoadLevel("Loading");
        }
        PlayerPrefs.SetInt("selectedCar", _currentID);
    }
	
	public void backClick()
	{
		BTSound ();
		// Add is looked up by name each time the button is pressed.
		GameObject ADD = GameObject.Find ("Add");
		// Add is optional; the scene changes either way.
		if(ADD)
		{
			GoogleMobileAdsDemoScript add = ADD.GetComponent<GoogleMobileAdsDemoScript> ();
			add.showI ();
		}
		Application.LoadLevel ("Splash");
	}
	
	public void shareClick()
	{
		BTSound ();
		Share.enabled = true;
	}
	
	public void shareCloseClick()
	{
		BTSound ();
		Share.enabled = false;
	}
}
