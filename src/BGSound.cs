/*
 * A single persistent sound manager that plays background, play-area, button and point sounds and
 * drives four engine loops. Awake keeps the first instance across scene loads and destroys any
 * later duplicate object. Other code sets CurentSpeed and IsACCELARATING. Update turns those
 * values into pitch and volume only between StartCarEngineSound and StopCarEngineSound.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {
    public AudioSource BackGroundSound;
    public AudioSource PlayAreaSound;
    public AudioSource BTSound;
    public AudioSource pointcollect;

    public AudioSource HighAcc;
    public AudioSource LowAcc;



    public AudioSource HighDicc;
    public AudioSource LowDicc;

     private bool EngineSoundOnOff;
    public float CurentSpeed;
    public bool IsACCELARATING;
    public int MAXSPEED =270;

    static BGSound instance = null;
    public static BGSound Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // A second copy arriving with a new scene removes its whole GameObject and returns before
        // it can overwrite the instance.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // The engine sources start with no Doppler shift; StartCarEngineSound turns it on only
        // while they play.
        HighAcc.minDistance = 5f;
        LowAcc.minDistance = 5f;
        HighDicc.minDistance = 5f;
        LowDicc.minDistance = 5f;

        HighAcc.dopplerLevel = 0;
        LowAcc.dopplerLevel = 0;
        HighDicc.dopplerLevel = 0;
        LowDicc.dopplerLevel = 0;

    }

    // Update is called once per frame
    void Update () {

        if (EngineSoundOnOff==true)
        {
            // CurentSpeed is a float, so the ratio is not truncated. At 135 of 270 the ratio is
            // 0.5, giving low pitch 2.5, high pitch 0.5 and both high volumes 0.5.
            LowAcc.pitch = ((CurentSpeed / MAXSPEED) * 5) ;
            LowDicc.pitch = ((CurentSpeed / MAXSPEED) * 5);

            HighAcc.pitch = (CurentSpeed / MAXSPEED);
            HighDicc.pitch = (CurentSpeed / MAXSPEED);

            HighAcc.volume = (CurentSpeed / MAXSPEED);
            HighDicc.volume = 1 -(CurentSpeed / MAXSPEED);



            if (IsACCELARATING==true)
            {
                // MAXSPEED / 5 is integer division, so the threshold is 54. Above it, the low
                // volumes keep whatever value they last had.
                if (CurentSpeed <= MAXSPEED / 5)
                {
                    LowAcc.volume = (CurentSpeed / (MAXSPEED / 5));
                    LowDicc.volume = 1 - (CurentSpeed / (MAXSPEED / 5));
                }
            }
            else
            {
                LowAcc.volume = 0;
                LowDicc.volume = 0;

            }



        }


	}

    public void PointPlay()
    {
        pointcollect.Play();
    }


    public void bgPlay()
    {
        BackGroundSound.Play();
    }
    public void bgStop()
    {
        BackGroundSound.Stop();
    }

    public void PlayAreaPlay()
    {
        PlayAreaSound.Play();
    }
    public void PlayAreaStop()
    {
        PlayAreaSound.Stop();
    }

    public void BTEffect()
    {
        // A stored value of 1 mutes the button sound; an unset key reads as 0, so it plays.
        int sound = PlayerPrefs.GetInt("sound2");
        
        if (sound != 1)
        {
            BTSound.Play();
        }
    }

    public void StartCarEngineSound()
    {
        HighAcc.dopplerLevel = 1;
        LowAcc.dopplerLevel = 1;
        HighDicc.dopplerLevel = 1;
        LowDicc.dopplerLevel = 1;


        HighAcc.Play();
        LowAcc.Play();
        HighDicc.Play();
        LowDicc.Play();

        EngineSoundOnOff = true;

    }

    public void StopCarEngineSound()
    {
        HighAcc.dopplerLevel = 0;
        LowAcc.dopplerLevel = 0;
        HighDicc.dopplerLevel = 0;
        LowDicc.dopplerLevel = 0;


        HighAcc.Stop();
        LowAcc.Stop();
        HighDicc.Stop();
        LowDicc.Stop();

        EngineSoundOnOff = false;

    }

}
