/*
 * Runs the in-game HUD of a driving scene: a fuel countdown, the pause, settings and gearing
 * panels, driving-aid toggles, a booster, weapon buttons and the ways out of the scene. Start
 * resets the toggle keys in PlayerPrefs, applies the stored sound choices, asks the "Add" object
 * for a banner and starts GoTimer, which takes one from TimeS each second while Update shows TimeS
 * as mm:ss. When TimeS reaches zero the game is frozen with Time.timeScale 0 and the low-fuel
 * canvas appears. ReFuel and DoubleFuel then request a rewarded ad, and Rfuel and Dfuel clear the
 * alert, restore time and restart the countdown. Toggle handlers keep their cycle position in
 * PlayerPrefs keys and push it onto the car found by the "UserCar" tag, and scene exits move the
 * AudioListener from the camera back to "forSound", undoing what Start did.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class playarea : MonoBehaviour {

    public Canvas Setting;
    public Canvas Gearing;
    public Canvas pause;

    public RawImage AbsON;
    public RawImage TcON;
    public RawImage Rear;
    public RawImage Auto;

    public Texture abs1,abs2,tc1,tc2,rear1,FXF,Front,auto1,none,offroad;

    /// <summary>
    /// True means the matching panel is closed, so the next click opens it; false means the next
    /// click closes it.
    /// </summary>
    bool set,gear;
    public Animation settin12,gearing12;

    public Button pause123,gas123, brack123, setting123, gearing123;

    // Boostar
    public RawImage BoosterImg;
    public Button BoosterB;
    public Texture[] BoosterT;

    //fuel
    public Text Timer;
    /// <summary>
    /// Remaining fuel in seconds, lowered by GoTimer and shown by Update; startTime keeps the value
    /// it had at Start so refuelling can restore it.
    /// </summary>
    public int TimeS;
    int startTime;

    public Canvas LowFuelAlert;
    public Canvas NoInternetAlert;
    public Canvas GameOverAlert; 

    public RawImage steer;

    public RawImage left,right;
    public GameObject Joystick;

    public Button RfuelB,DfuelB;
    void Start () {
        // Captured before any tick so Rfuel and Dfuel have a base; with TimeS 120, Dfuel later
        // sets 240, shown as 04:00.
        startTime = TimeS;
        // Each toggle key is reset to 0 on every scene load, so the first click of each toggle
        // takes its 0 branch whatever a previous session stored.
        PlayerPrefs.SetInt("auto0",0);
        PlayerPrefs.SetInt("tc0",0);
        PlayerPrefs.SetInt("abs1",0);
        PlayerPrefs.SetInt("rear0",0);
        PlayerPrefs.SetInt("plane", 0);


        set = true;
        gear = true;
        pause.enabled = false;
        LowFuelAlert.enabled = false;

        AudioListener.volume = 1;
        VolumeONOFF();
        VolumeONOFF1();

        GameObject ADObj = GameObject.Find("Add");
        if (ADObj)
        {
            GoogleMobileAdsDemoScript ADScpt = ADObj.GetComponent<GoogleMobileAdsDemoScript>();
            if (ADScpt)
            {
                ADScpt.showB();
            }
        }

        StartCoroutine("GoTimer");

        NoInternetAlert.enabled = false;
        GameOverAlert.enabled = false;


        // Removes the listener from the persistent "forSound" object and adds one to the
        // RCC_Camera object, so sound is heard from the camera; OkClick, RestartClick, CancleClick
        // and HomeClick move it back before leaving.
        GameObject forSound = GameObject.Find("forSound");
        if (forSound)
        {
            Destroy(forSound.GetComponent<AudioListener>());
            FindObjectOfType<RCC_Camera>().gameObject.AddComponent<AudioListener>();
        }
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so while the game is paused with timeScale 0 the
    /// countdown does not advance. When TimeS reaches zero, time is frozen, which also stalls this
    /// wait, and all audio is muted.
    /// </summary>
    IEnumerator GoTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            TimeS--;
            if(TimeS == 0)
            {
                StopCoroutine("GoTimer");
                LowFuelAlert.enabled = true;
                Time.timeScale = 0;
                AudioListener.volume = 0;
            }
        }
    }

    /// <summary>
    /// A "soundImage" value of 1 stops the play-area music; any other value, including 0 when the
    /// key was never set, plays it. bgStop runs first in both branches.
    /// </summary>
    void VolumeONOFF()
    {
        int VolumeC = PlayerPrefs.GetInt("soundImage");

        //for sound
        if (VolumeC != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            if (forSound)
            {
                BGSound BGObj = forSound.GetComponent<BGSound>();
                if (BGObj)
                {
                    BGObj.bgStop();
                    BGObj.PlayAreaPlay();
                }
            }

        }
        else
        {
            GameObject forSound = GameObject.Find("forSound");
            if (forSound)
            {
                BGSound BGObj = forSound.GetComponent<BGSound>();
                if (BGObj)
                {
                    BGObj.bgStop();
                    BGObj.PlayAreaStop();
                }
            }

        }
    }

    /// <summary>
    /// Same pattern for the engine sound on "soundImage1": any value but 1 starts the engine loop
    /// and plays TruckEngineStart, and 1 stops the engine.
    /// </summary>
    void VolumeONOFF1()
    {
        int VolumeC = PlayerPrefs.GetInt("soundImage1");

        if (VolumeC != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            if (forSound)
            {
                BGSound BGObj = forSound.GetComponent<BGSound>();
                if (BGObj)
                {
                    BGObj.EnginePlay();
                    BGObj.TruckEngineStart.Play();
                }
            }
        }
        else
        {
            GameObject forSound = GameObject.Find("forSound");
            if (forSound)
            {
                BGSound BGObj = forSound.GetComponent<BGSound>();
                if (BGObj)
                {
                    BGObj.EngineStop();
                }
            }
        }
    }

    void Update () {

        // With TimeS 125, this gives 2 and 5, shown as "02:05"; at 0 it shows "00:00".
        int m_count = TimeS / 60;
        int s_count = TimeS % 60;
        Timer.text = m_count.ToString("00") + ":" + s_count.ToString("00");
    }

    /// <summary>
    /// Plays the button effect unless "sound2" is 1. It does nothing if "forSound" or its BGSound
    /// is absent.
    /// </summary>
    void ClickSound()
    {
        int sound2 = PlayerPrefs.GetInt("sound2");
        if (sound2 != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            if (forSound)
            {
                BGSound BGObj = forSound.GetComponent<BGSound>();
                if (BGObj)
                {
                    BGObj.BTEffect();
                }
            }

        }
    }

    /// <summary>
    /// When offline, only the no-internet alert is shown. Otherwise "Fuel" is set to 2 (ReFuel
    /// stores 1), and the button is disabled before the rewarded ad is requested. Dfuel re-enables
    /// it.
    /// </summary>
    public void DoubleFuel()
    {
        ClickSound();
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetAlert.enabled = true;
        }
        else 
            {
            PlayerPrefs.SetInt("Fuel", 2);
            GameObject ADObj = GameObject.Find("Add");
            if (ADObj)
            {
                GoogleMobileAdsDemoScript ADScpt = ADObj.GetComponent<GoogleMobileAdsDemoScript>();
                if (ADScpt)
                {
                    DfuelB.interactable = false;
                    ADScpt.Show_R();
                }
            }
        }
    }

    /// <summary>
    /// Gives twice the starting fuel, so with startTime 90 the countdown restarts at 180, and it
    /// undoes the freeze and mute set by GoTimer.
    /// </summary>
    public void  Dfuel()
    {
        AudioListener.volume = 1;
        DfuelB.interactable = true;
        LowFuelAlert.enabled = false;
        Time.timeScale = 1;
        TimeS = startTime * 2;
        StartCoroutine("GoTimer");
    }

    public void ReFuel()
    {
        ClickSound();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetAlert.enabled = true;
        }
        else
        {
            PlayerPrefs.SetInt("Fuel", 1);
            GameObject ADObj = GameObject.Find("Add");
            if (ADObj)
            {
                GoogleMobileAdsDemoScript ADScpt = ADObj.GetComponent<GoogleMobileAdsDemoScript>();
                if (ADScpt)
                {
                    RfuelB.interactable = false;
                    ADScpt.Show_R();
                }
            }
        }
    }

    /// <summary>
    /// Same as Dfuel but restores only the original amount, startTime.
    /// </summary>
    public void Rfuel()
    {
        AudioListener.volume = 1;
        RfuelB.interactable = true;
        LowFuelAlert.enabled = false;
        Time.timeScale = 1;
        TimeS = startTime;
        StartCoroutine("GoTimer");
    }

    /// <summary>
    /// Time.timeScale is global and survives a scene load, so it is set back to 1 before leaving;
    /// otherwise Splash would open frozen after a low-fuel stop.
    /// </summary>
    public void OkClick()
    {
        ClickSound();
        PlayerPrefs.SetInt("Home", 1);
        Time.timeScale = 1;
        GameObject forSound = GameObject.Find("forSound");
        if (forSound)
        {
            Destroy(FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
            forSound.AddComponent<AudioListener>();
        }
        GameObject ADObj = GameObject.Find("Add");
        if (ADObj)
        {
            GoogleMobileAdsDemoScript ADScpt = ADObj.GetComponent<GoogleMobileAdsDemoScript>();
            if (ADScpt)
            {
                ADScpt.Show_I();
            }
        }
        Application.LoadLevel("Splash");
    }

    public void MoreGame()
    {
        ClickSound();
        GameObject ADObj = GameObject.Find("Add");
        if (ADObj)
        {
            GoogleMobileAdsDemoScript ADScpt = ADObj.GetComponent<GoogleMobileAdsDemoScript>();
            if (ADScpt)
            {
                ADScpt.MoreGamesLink();
            }
        }
    }

    public void RateUS()
    {
        ClickSound();

        GameObject ADObj = GameObject.Find("Add");
        if (ADObj)
        {
            GoogleMobileAdsDemoScript ADScpt = ADObj.GetComponent<GoogleMobileAdsDemoScript>();
            if (ADScpt)
            {
                ADScpt.RateUsLink();
            }
        }
    }

    /// <summary>
    /// Acts only while the image shows BoosterT[0], the ready state. Switching to BoosterT[1] and
    /// disabling the button blocks a second trigger, and the settings and gearing buttons stay
    /// locked until BoosterStart restores them.
    /// </summary>
    public void BoosterClick()
    {
        ClickSound();
        if(BoosterImg.texture == BoosterT[0])
        {
            BoosterImg.texture = BoosterT[1];
            BoosterB.interactable = false;
            GameObject player = GameObject.FindWithTag("UserCar");
            DriveMe PlayerSc = player.GetComponent<DriveMe>();
            PlayerSc.BusterStart();
            setting123.interactable = false;
            gearing123.interactable = false;
            StartCoroutine("BoosterStart");
        }
    }

    /// <summary>
    /// The 10-second wait is in scaled time, so pausing makes the boost last longer.
    /// </summary>
    IEnumerator BoosterStart()
    {
        yield return new WaitForSeconds(10);
        BoosterImg.texture = BoosterT[0];
        BoosterB.interactable = true;
        setting123.interactable = true;
        gearing123.interactable = true;
        StopCoroutine("BoosterStart");
    }

    /// <summary>
    /// Gearing is hidden first so only one panel shows. While Setting is open, the pause and
    /// gearing buttons are locked, and closing it unlocks them.
    /// </summary>
    public void SettingClick()
    {
        Gearing.enabled = false;
        ClickSound();

        if (set)
        {
            Setting.enabled = true;
            settin12.Play();
            pause123.interactable = false;
            gearing123.interactable = false;
            set = false;
        }
        else
        {
            Setting.enabled = false;
            pause123.interactable = true;
            gearing123.interactable = true;
            set = true;
        }
    }

    /// <summary>
    /// Mirror of SettingClick for the gearing panel, locking pause and settings while it is open.
    /// </summary>
    public void GearingClick()
    {
        Setting.enabled = false;
        ClickSound();
        if (gear)
        {
            Gearing.enabled = true;
            gearing12.Play();
            pause123.interactable = false;
            setting123.interactable = false;
            gear = false;
        }
        else
        {
            Gearing.enabled = false;
            pause123.interactable = true;
            setting123.interactable = true;
            gear = true;
        }
    }

    /// <summary>
    /// "abs1" at 0 turns ABS on and stores 1, and 1 turns it off and stores 0; any other value does
    /// nothing. Because Start resets it to 0, the first click enables ABS.
    /// </summary>
    public void ABSClick()
    {
        GameObject player = GameObject.FindWithTag("UserCar");
        RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();
        ClickSound();
        int absonoff = PlayerPrefs.GetInt("abs1");
        if(absonoff == 0)
        {
            AbsON.texture = abs2;
            PlayerPrefs.SetInt("abs1",1);
            rcc.ABS = true;
        }
        else if(absonoff == 1)
        {
            AbsON.texture = abs1;
            PlayerPrefs.SetInt("abs1", 0);
            rcc.ABS = false;
        }
    }

    /// <summary>
    /// The stored flag is the reverse of TCS: 0 switches TCS off and stores 1, and any non-zero
    /// value takes the else branch and switches TCS back on.
    /// </summary>
    public void TCClick()
    {
        GameObject player = GameObject.FindWithTag("UserCar");
        RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();
        ClickSound();
        int tconoff = PlayerPrefs.GetInt("tc0");
        if (tconoff == 0)
        {
            TcON.texture = tc2;
            PlayerPrefs.SetInt("tc0", 1);
            rcc.TCS = false;
        }
        else
        {
            TcON.texture = tc1;
            PlayerPrefs.SetInt("tc0", 0);
            rcc.TCS = true;
        }
    }

    /// <summary>
    /// Cycles "rear0" through 0→1→2→0, setting AWD, FWD, then RWD; the first click after Start
    /// gives AWD and stores 1.
    /// </summary>
    public void RearClick()
    {
        ClickSound();
        GameObject player = GameObject.FindWithTag("UserCar");
        RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();
        int rearonoff = PlayerPrefs.GetInt("rear0");
        if (rearonoff == 0)
        {
            Rear.texture = FXF;
            PlayerPrefs.SetInt("rear0", 1);
            rcc._wheelTypeChoise = RCC_CarControllerV3.WheelType.AWD;
        }
        else if(rearonoff == 1)
        {
            Rear.texture = Front;
            PlayerPrefs.SetInt("rear0", 2);
            rcc._wheelTypeChoise = RCC_CarControllerV3.WheelType.FWD;
        }
        else if(rearonoff == 2)
        {
            Rear.texture = rear1;
            PlayerPrefs.SetInt("rear0", 0);
            rcc._wheelTypeChoise = RCC_CarControllerV3.WheelType.RWD;
        }
    }

    /// <summary>
    /// Reaches the car's weapons through CamHandle on this object, indexed by the "UserCar" pref,
    /// and sets the flag that makes the weapons' Update fire while the button is held.
    /// </summary>
    public void Fire_On()
    {
        GetComponent<CamHandle>().UserCar[PlayerPrefs.GetInt("UserCar")].GetComponent<DriveMe>().Fire.Fire_On();
    }
    public void Fire_off()
    {
        GetComponent<CamHandle>().UserCar[PlayerPrefs.GetInt("UserCar")].GetComponent<DriveMe>().Fire.Fire_OFF();
    }
    /// <summary>
    /// Goes through the rate-limited entry on the weapons, so extra presses within the cooldown are
    /// ignored.
    /// </summary>
    public void Missile_Fire()
    {
        GetComponent<CamHandle>().UserCar[PlayerPrefs.GetInt("UserCar")].GetComponent<DriveMe>().Fire.Missile_Fire();
    }

    /// <summary>
    /// Cycles "auto0" 0→1→2→0 and writes the same number to "rear0" with the matching AWD, FWD or
    /// RWD. That keeps RearClick's cycle in step with the drive mode chosen here.
    /// </summary>
    public void AutoClick()
    {
        ClickSound();
        GameObject player = GameObject.FindWithTag("UserCar");
        RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();

        int autoonoff = PlayerPrefs.GetInt("auto0");
        if (autoonoff == 0)
        {
            Auto.texture = offroad;
            PlayerPrefs.SetInt("auto0", 1);
            //REar
            PlayerPrefs.SetInt("rear0", 1);
            rcc._wheelTypeChoise = RCC_CarControllerV3.WheelType.AWD;
        }
        else if (autoonoff == 1)
        {
            Auto.texture = none;
            PlayerPrefs.SetInt("auto0", 2);
            //REAR
            PlayerPrefs.SetInt("rear0", 2);
            rcc._wheelTypeChoise = RCC_CarControllerV3.WheelType.FWD;
        }
        else if (autoonoff == 2)
        {
            Auto.texture = auto1;
            PlayerPrefs.SetInt("auto0", 0);
            //REAR
            PlayerPrefs.SetInt("rear0", 0);
            rcc._wheelTypeChoise = RCC_CarControllerV3.WheelType.RWD;
        }
    }

    /// <summary>
    /// Moves the listener back and resets timeScale before reloading "Main", for the same reasons
    /// as OkClick.
    /// </summary>
    public void RestartClick()
    {
        GameObject forSound = GameObject.Find("forSound");
        if (forSound)
        {
            Destroy(FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
            forSound.AddComponent<AudioListener>();
        }
        ClickSound();
        Time.timeScale = 1;
        Application.LoadLevel("Main");
    }
    /// <summary>
    /// Same steps as RestartClick, with the click sound played first.
    /// </summary>
    public void CancleClick()
    {
        ClickSound();
        GameObject forSound = GameObject.Find("forSound");
        if (forSound)
        {
            Destroy(FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
            forSound.AddComponent<AudioListener>();
        }
        Time.timeScale = 1;
        Application.LoadLevel("Main");
    }

    public void RepairClick()
    {
        ClickSound();
        GameObject player = GameObject.FindWithTag("UserCar");
        CarDamage2 PlayerSc = player.GetComponent<CarDamage2>();
        PlayerSc.RepairCAR();
    }

    public void PlaneClick()
    {
        ClickSound();
        GameObject player = GameObject.FindWithTag("UserCar");
        DriveMe PlayerSc = player.GetComponent<DriveMe>();
        PlayerSc.PlaneTakeClick();
    }

    /// <summary>
    /// Hides only the button images of settings and gearing while the static DriveMe.IsFlyCar is
    /// set, and shows them otherwise.
    /// </summary>
    public void SettingGearDisable()
    {
        ClickSound();
        if (DriveMe.IsFlyCar)
        {
            setting123.image.enabled = false;
            gearing123.image.enabled = false;
        }
        else
        {
            setting123.image.enabled = true;
            gearing123.image.enabled = true;
        }
    }

    /// <summary>
    /// Freezing timeScale also stops the fuel countdown and the booster timer until ResumeClick.
    /// </summary>
    public void PauseClick()
    {
        ClickSound();
        Time.timeScale = 0;
        pause.enabled = true;
    }

    /// <summary>
    /// Shows a banner and an interstitial through the "Add" object, then leaves for Splash after
    /// undoing the freeze and the listener move.
    /// </summary>
    public void HomeClick()
    {
        ClickSound();
        Time.timeScale = 1;
        GameObject forSound = GameObject.Find("forSound");
        if (forSound)
        {
            Destroy(FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
            forSound.AddComponent<AudioListener>();
        }
        GameObject ADObj = GameObject.Find("Add");
        if (ADObj)
        {
            GoogleMobileAdsDemoScript ADScpt = ADObj.GetComponent<GoogleMobileAdsDemoScript>();
            if (ADScpt)
            {
                ADScpt.showB();
                ADScpt.Show_I();
            }
        }
        Application.LoadLevel("Splash");
    }

    public void ResumeClick()
    {
        ClickSound();
        Time.timeScale = 1;
        pause.enabled = false;
    }
}
