/*
 * Loads the Main scene in the background with activation held back, then fills LevelSCR and the
 * percentage text one step per 0.1 s. The scene switches only when the count reaches 100, about
 * ten seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Loading : MonoBehaviour 
{
	public Image LevelSCR;
	private AsyncOperation ASY;
	private float COUNTER;
	public Text countertxt;


	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1.0f;

		GameObject ADD = GameObject.Find("Add");
		GoogleMobileAdsDemoScript add = ADD.GetComponent<GoogleMobileAdsDemoScript>();
		add.HideBannerAds ();
		add.showBT ();

		ASY = Application.LoadLevelAsync("Main");
		// Held false so that Main waits for the counter and not for the real load progress.
		ASY.allowSceneActivation = false;
		StartCoroutine ("StartCounter");
	}
	
	IEnumerator StartCounter()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			COUNTER ++;
			LevelSCR.fillAmount = COUNTER/100;
			countertxt.text = 	"" + COUNTER + "%";
			if(COUNTER >= 100)
			{
				StopCoroutine ("StartCounter");
				ASY.allowSceneActivation = true;
			}
		}
	}
}
