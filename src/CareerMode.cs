/*
 * Runs the career-mode scene. On load it either shows a level picker or sets up the level stored
 * under ParkingPlace: it places the chosen car, turns on one checkpoint group, and sets a
 * checkpoint target, a timer mode and a star score for the GameOver component. Unity time stays
 * frozen at timeScale 0 while the target or picker canvas is up, until TargetOKClick resumes it
 * and starts engine sound. A coroutine moves timer once per scaled second, and Update shows it as
 * mm:ss. The remaining public methods are button handlers: some cycle driving aids through
 * PlayerPrefs keys and the car controller, others move the AudioListener back to forSound and load
 * another scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Expects GameOver and CamHandle components on the same GameObject, because Levels and the fire
/// handlers fetch them with GetComponent.
/// </summary>
public class CareerMode : MonoBehaviour 
{

	public Canvas Setting;
	public Canvas Gearing;
	public Canvas PlayAreaCanvas;
	public Canvas pause;
	public Canvas GameoverCanvas;
	public Canvas TargetCanvas;
	public Canvas NoInternetCanvas;
	public Canvas ChooseLevelCanvas;
	public Canvas TimesUpCanvas;


	public RawImage AbsON;
	public RawImage TcON;
	public RawImage Rear;
	public RawImage Auto;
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
	/// Panel toggle states for SettingClick and GearingClick. True means the panel is closed and
	/// the next click opens it. Start sets both to true.
	/// </summary>
	bool set,gear;

	public Animation settin12;
	public Animation gearing12;
	/// <summary>
	/// StarImg and LockImg are indexed by level number minus one. StarSetImg is indexed by the star
	/// score saved for a level, so it needs an entry for every score value that can be stored.
	/// </summary>
	public RawImage[] StarImg;
	public Texture[] StarSetImg;
	public RawImage[] LockImg;
	public Button pause123;
	public Button gas123;
	public Button brack123;
	public Button setting123;
	public Button gearing123;
	public Text time;
	public Text CheckPointText;
	public Text TargetSentenceText;
	public Text LevelNumberText;
	public RawImage BoosterImg;
	public Button BoosterB;
	/// <summary>
	/// Index 0 is the ready texture, and BoosterClick compares the image against it to decide
	/// whether a boost may start. Index 1 is shown while a boost runs.
	/// </summary>
	public Texture[] BoosterT;

	public RawImage steer;
	public RawImage left;
	public RawImage right;
	public GameObject Joystick; 

	/// <summary>
	/// One-based level number read from ParkingPlace. It indexes LevelCP as LevelNo - 1 and builds
	/// the localization key in ChangeTargetText.
	/// </summary>
	int LevelNo;

	public Transform LevelCheckPoints;
	/// <summary>
	/// Filled by CheckPoints with the groups named Level1, Level2 and so on, in that order, so
	/// index i holds the group for level i + 1.
	/// </summary>
	[HideInInspector]public List<Transform> LevelCP;
	[HideInInspector]public List<Transform> CurrentCP;
	/// <summary>
	/// Shown together as current/target in CheckPointText; Levels sets TargetCP for each level.
	/// </summary>
	public int CurrentCheckPoint,TargetCP;

	/// <summary>
	/// Seconds. Count-up levels start it at 0 and count-down levels start it at their limit; Update
	/// shows 130 as 02:10.
	/// </summary>
	public int timer=180;

	public GameObject[] UserCar;
	int carIndex;

	void Start () 
	{
		// An unset key reads as 0, so this branch runs only while that marker is unset. It unlocks
		// level 1 and writes 100, so later loads skip it.
		if (PlayerPrefs.GetInt ("1234567") == 0) {
			PlayerPrefs.SetInt ("unlockLevel", 1);
			PlayerPrefs.SetInt ("1234567", 100);
		}

		// Read once per scene load; it selects the car that Levels places and TargetOKClick
		// detaches.
		carIndex = PlayerPrefs.GetInt ("UserCar");

		// Resets the aid keys on every load, so ABSClick, TCClick, RearClick and AutoClick each
		// begin their cycle from state 0 whatever was saved last session.
		PlayerPrefs.SetInt("auto0", 0);
		PlayerPrefs.SetInt("tc0", 0);
		PlayerPrefs.SetInt("abs1", 0);
		PlayerPrefs.SetInt("rear0", 0);

		PlayerPrefs.SetInt("plane", 0);
		set = true;
		gear = true;
		pause.enabled = false;
		TargetCanvas.enabled = false;
		GameoverCanvas.enabled = false;
		NoInternetCanvas.enabled = false;
		TimesUpCanvas.enabled = false;


		AudioListener.volume = 1;
		// Must run before Levels, because FindCheckPoints indexes the LevelCP list that this
		// fills.
		CheckPoints();
		VolumeONOFF ();

		// ChooseLevelClick sets this flag before reloading the scene. It is cleared here so that a
		// later reload goes straight into the saved level. Time stays frozen until a level button
		// calls LevelNumber.
		if (PlayerPrefs.GetInt ("SelectLevelClick") == 1) {
			setLockTexture ();
			setStars ();
			PlayAreaCanvas.enabled = false;
			ChooseLevelCanvas.enabled = true;
			Time.timeScale = 0;
			PlayerPrefs.SetInt ("SelectLevelClick", 0);

		} else {
			Levels ();
			PlayAreaCanvas.enabled = true;
			ChooseLevelCanvas.enabled = false;
		}
			
		// Invoke runs on scaled time, and both branches leave timeScale at 0, so the banner call
		// waits until a handler resumes time.
		Invoke ("Show_banner", 2.5f);

		// Moves the AudioListener from the forSound object to the camera. Every handler that
		// leaves this scene moves it back before loading, so forSound holds the listener when the
		// next scene starts.
		GameObject forSound = GameObject.Find ("forSound");
		if(forSound)
		{
			Destroy (forSound.GetComponent<AudioListener>());
			FindObjectOfType<RCC_Camera>().gameObject.AddComponent<AudioListener>();
		}

	}

	/// <summary>
	/// Does nothing if no object named Add exists.
	/// </summary>
	void Show_banner()
	{
		GameObject Add123 = GameObject.Find ("Add");
		if(Add123)
		{
			GoogleMobileAdsDemoScript ads = Add123.GetComponent<GoogleMobileAdsDemoScript>();
			ads.showB();
		}
	}


	/// <summary>
	/// Hides the lock icon for every level up to unlockLevel. With unlockLevel 3, LockImg[0] to
	/// LockImg[2] are hidden, so LockImg needs at least that many entries.
	/// </summary>
	void setLockTexture()
	{
		int total = 	PlayerPrefs.GetInt ("unlockLevel");
		for(int i=0; i<total; i++)
		{
			LockImg[i].enabled = false;
		}
	}


	/// <summary>
	/// For unlocked level i + 1 it reads StarScore(i + 1) and uses that value as the StarSetImg
	/// index. A level with no saved score reads 0 and shows StarSetImg[0].
	/// </summary>
	void setStars()
	{
		int total = 	PlayerPrefs.GetInt ("unlockLevel");
		for(int i=0; i<total; i++)
		{
			int starScore = PlayerPrefs.GetInt ("StarScore" + (i+1));
			StarImg[i].texture = StarSetImg[starScore];

		}
	}


	/// <summary>
	/// Stops the menu music in both branches. A soundImage value of 1 stops the play-area music,
	/// and any other value, including an unset key, plays it. Does nothing when forSound or its
	/// BGSound is missing.
	/// </summary>
	void VolumeONOFF()
	{
		
		int VolumeC =	PlayerPrefs.GetInt ("soundImage");
		
			if(VolumeC != 1)
			{
				GameObject forSound = GameObject.Find ("forSound");
				if(forSound)
				{
					BGSound BGObj = forSound.GetComponent<BGSound>();
					if(BGObj)
					{
						BGObj.bgStop();
						BGObj.PlayAreaPlay();
				
					}
				}
			}	
			else if(VolumeC == 1)
			{
				GameObject forSound = GameObject.Find ("forSound");
				if(forSound)
				{
					BGSound BGObj = forSound.GetComponent<BGSound>();
					if(BGObj)
					{
						BGObj.bgStop();
						BGObj.PlayAreaStop();

					}
				}	
			}
		
	}

	/// <summary>
	/// Same pattern for engine sound, driven by soundImage1. A value of 1 stops the engine;
	/// anything else plays it and the engine-start clip. Called from TargetOKClick, once time has
	/// resumed.
	/// </summary>
	void VolumeONOFF1()
	{
		
		int VolumeC =	PlayerPrefs.GetInt ("soundImage1");
		
			if(VolumeC != 1)
			{
				GameObject forSound = GameObject.Find ("forSound");
				if(forSound)
				{
					BGSound BGObj = forSound.GetComponent<BGSound>();
					if(BGObj)
					{
						BGObj.EnginePlay();
						BGObj.TruckEngineStart.Play ();

					}
				}
			}	
			else if(VolumeC == 1)
			{
				GameObject forSound = GameObject.Find ("forSound");
				if(forSound)
				{
					BGSound BGObj = forSound.GetComponent<BGSound>();
					if(BGObj)
					{
						BGObj.EngineStop();

					}
				}	
			}
		
	}

	/// <summary>
	/// GetComponentsInChildren returns the root and its active descendants in hierarchy order. Only
	/// the next expected name is accepted: with children ordered Level1, Level3, Level2, it takes
	/// Level1, skips Level3 while waiting for Level2, takes Level2 and ends with two groups. Every
	/// found group is then deactivated, so FindCheckPoints can turn on exactly one. The groups must
	/// be active in the scene at load, or they are not returned here.
	/// </summary>
	void CheckPoints()
	{
		Transform[] allCheckPoints = LevelCheckPoints.GetComponentsInChildren <Transform>();
		
		LevelCP = new List<Transform>();
		
		int Cpcount = 1;
		
		for(int i=0; i<allCheckPoints.Length; i++)
		{
			if(allCheckPoints[i].name == "Level" + Cpcount)
			{
				LevelCP.Add (allCheckPoints[i]);
				Cpcount ++;
			}
		}
		
		for(int i=0; i<LevelCP.Count; i++)
		{
			LevelCP[i].gameObject.SetActive (false);
		}
		
	}
	
	/// <summary>
	/// Level 1 maps to LevelCP[0], the Level1 group. LevelNo must lie between 1 and LevelCP.Count.
	/// </summary>
	void FindCheckPoints()
	{
		LevelCP[LevelNo-1].gameObject.SetActive(true);
	}


	/// <summary>
	/// Sets up the level in ParkingPlace. Each branch places the car and sets TargetCP, the timer
	/// start, the coroutine, GameOver.TimeOn and GameOver.starscore. Levels 1 to 9 and 26 count up
	/// with TimeOn false; all other levels count down with TimeOn true. It ends by showing the
	/// target canvas with time frozen.
	/// </summary>
	void Levels()
	{
		// Hidden until a timer coroutine shows it again; Update only writes the text while this
		// panel is active.
		time.transform.parent.gameObject.SetActive (false);
		LevelNo = PlayerPrefs.GetInt ("ParkingPlace");
		ChooseLevelCanvas.enabled = false;
		PlayAreaCanvas.enabled = true;
		FindCheckPoints();
		// The "00" format pads to two digits, so level 7 shows as 07.
		LevelNumberText.text =  LevelNo.ToString ("00");

		// Level 10 as an example: the car starts facing 270 degrees, needs 5 checkpoints and gets
		// 80 seconds, shown as 01:20 and counting down. TimeOn is true and starscore is 120.
		if(LevelNo == 1)
		{
			// These are local coordinates under the car's parent. TargetOKClick later detaches the
			// car, which keeps its world position.
			UserCar[carIndex].transform.localPosition = new Vector3 (-423.1f, -8.86f,202.1f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 5;
			timer = 0;
			// WaitForSeconds inside the coroutine uses scaled time, so the count does not start
			// until TargetOKClick sets timeScale back to 1.
			StartCoroutine ("CountUpTimer");
			GetComponent<GameOver>().TimeOn = false;
			GetComponent<GameOver>().starscore = 200;
		}
		else if(LevelNo == 2)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-360.45f, -8.916f,176.2f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 0, 0);
			TargetCP = 7;
			timer = 0;
			StartCoroutine ("CountUpTimer");
			GetComponent<GameOver>().TimeOn = false;
			GetComponent<GameOver>().starscore = 300;
		}
		else if(LevelNo == 3)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-360.45f, -8.916f,176.2f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 0, 0);
			TargetCP = 9;
			timer = 0;
			StartCoroutine ("CountUpTimer");
			GetComponent<GameOver>().TimeOn = false;
			GetComponent<GameOver>().starscore = 300;
		}
		else if(LevelNo == 4)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-397.5f, -8.916f,244.44f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 12;
			timer = 0;
			StartCoroutine ("CountUpTimer");
			GetComponent<GameOver>().TimeOn = false;
			GetComponent<GameOver>().starscore = 250;
		}
		else if(LevelNo == 5)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-397.5f, -8.916f,289.4f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 15;
			timer = 0;
			StartCoroutine ("CountUpTimer");
			GetComponent<GameOver>().TimeOn = false;
			GetComponent<GameOver>().starscore = 280;
		}
		else if(LevelNo == 6)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-397.5f, -8.916f,289.4f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 5;
			timer = 0;
			StartCoroutine ("CountUpTimer");
			GetComponent<GameOver>().TimeOn = false;
			GetComponent<GameOver>().starscore = 150;
		}
		else if(LevelNo == 7)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-397.5f, -8.916f,289.4f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 7;
			timer = 0;
			StartCoroutine ("CountUpTimer");
			GetComponent<GameOver>().TimeOn = false;
			GetComponent<GameOver>().starscore = 180;
		}
		else if(LevelNo == 8)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-421.6f, -8.916f,289.4f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 9;
			timer = 0;
			StartCoroutine ("CountUpTimer");
			GetComponent<GameOver>().TimeOn = false;
			GetComponent<GameOver>().starscore = 180;
		}
		else if(LevelNo == 9)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-263.7f, -8.916f,137.356f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 12;
			timer = 0;
			StartCoroutine ("CountUpTimer");
			GetComponent<GameOver>().TimeOn = false;
			GetComponent<GameOver>().starscore = 250;
		}
		else if(LevelNo == 10)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-102.5f, -8.916f,137.4f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 270, 0);
			TargetCP = 5;
			timer = 80;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 120;
		}
		else if(LevelNo == 11)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-274.962f, -8.916f,158.44f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 270, 0);
			TargetCP = 5;
			timer = 130;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 180;
		}
		else if(LevelNo == 12)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-360.78f, -8.916f,130.513f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 0, 0);
			TargetCP = 5;
			timer = 100;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 180;
		}
		else if(LevelNo == 13)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-360.516f, -8.916f,192.6f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 0, 0);
			TargetCP = 7;
			timer = 200;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 400;
		}
		else if(LevelNo == 14)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-99.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 270, 0);
			TargetCP = 7;
			timer = 180;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 350;
		}
		else if(LevelNo == 15)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-99.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 270, 0);
			TargetCP = 10;
			timer = 250;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 400;
		}
		else if(LevelNo == 16)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-99.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 270, 0);
			TargetCP = 9;
			timer = 220;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 400;
		}
		else if(LevelNo == 17)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-99.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 270, 0);
			TargetCP = 8;
			timer = 150;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 400;
		}
		else if(LevelNo == 18)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 15;
			timer = 320;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 500;
		}
		else if(LevelNo == 19)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 15;
			timer = 320;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 500;
		}
		else if(LevelNo == 20)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 20;
			timer = 280;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 500;
		}
		else if(LevelNo == 21)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 25;
			timer = 310;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 500;
		}
		else if(LevelNo == 22)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 30;
			timer = 350;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 500;
		}
		else if(LevelNo == 23)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 30;
			timer = 380;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 500;
		}
		else if(LevelNo == 24)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 30;
			timer = 380;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 500;
		}
		else if(LevelNo == 25)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 40;
			timer = 400;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 400;
		}
		else if(LevelNo == 26)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 35;
			timer = 0;
			StartCoroutine ("CountUpTimer");
			GetComponent<GameOver>().TimeOn = false;
			GetComponent<GameOver>().starscore = 500;
		}
		else if(LevelNo == 27)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 35;
			timer = 300;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 500;
		}
		else if(LevelNo == 28)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 50;
			timer = 450;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 650;
		}
		else if(LevelNo == 29)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 35;
			timer = 400;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 600;
		}
		else if(LevelNo == 30)
		{
			UserCar[carIndex].transform.localPosition = new Vector3 (-233.9f, -8.916f,137.7f);
			UserCar[carIndex].transform.localRotation = Quaternion.Euler (0, 90, 0);
			TargetCP = 40;
			timer = 450;
			StartCoroutine ("CountDownTimer");
			GetComponent<GameOver>().TimeOn = true;
			GetComponent<GameOver>().starscore = 700;
		}		
		// The text is filled before the canvas is shown, so the player never sees the previous
		// contents.
		ChangeTargetText();
		TargetCanvas.enabled = true;
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Localize_Language values 1 to 7 each select one culture code; any other value, including an
	/// unset 0, keeps the LanguageManager's current language. The lookup key is Level plus the
	/// number, for example Level12.
	/// </summary>
	void ChangeTargetText()
	{
		if(PlayerPrefs.GetInt("Localize_Language") == 1)
		{
			LanguageManager.Instance.ChangeLanguage("zh-CHT");
		}
		else if(PlayerPrefs.GetInt("Localize_Language") == 2)
		{
			LanguageManager.Instance.ChangeLanguage("zh-CHS");
		}
		else if(PlayerPrefs.GetInt("Localize_Language") == 3)
		{
			LanguageManager.Instance.ChangeLanguage("en-GB");		
		}
		else if(PlayerPrefs.GetInt("Localize_Language") == 4)
		{
			LanguageManager.Instance.ChangeLanguage("ja");	
		}
		else if(PlayerPrefs.GetInt("Localize_Language") == 5)
		{
			LanguageManager.Instance.ChangeLanguage("ko");	
		}
		else if(PlayerPrefs.GetInt("Localize_Language") == 6)
		{
			LanguageManager.Instance.ChangeLanguage("es");	
		}
		else if(PlayerPrefs.GetInt("Localize_Language") == 7)
		{
			LanguageManager.Instance.ChangeLanguage("ar-EG");	
		}
		
		string ClevelText = "Level" + LevelNo;
		
		TargetSentenceText.text = LanguageManager.Instance.GetTextValue(ClevelText);
	}
	
	/// <summary>
	/// Detaches the car from its parent so it moves on its own. The checkpoint text starts as ":
	/// 00/05" on level 1, then time resumes and engine sound starts.
	/// </summary>
	public void TargetOKClick()
	{
		UserCar[carIndex].transform.parent = null;	
		TargetCanvas.enabled = false;
		CheckPointText.text = ": " + CurrentCheckPoint.ToString("00") + "/" + TargetCP.ToString("00");
		Time.timeScale = 1;
		VolumeONOFF1 ();
	}


	/// <summary>
	/// Integer division splits the seconds: timer 185 gives 3 minutes and 5 seconds, shown as
	/// 03:05.
	/// </summary>
	void Update () 
	{
		if (time.transform.parent.gameObject.activeSelf) {
			int m_count = timer / 60;
			int s_count = timer % 60;
			time.text = m_count.ToString ("00") + ":" + s_count.ToString ("00");	
		}	
	}


	/// <summary>
	/// Loops until the scene unloads. Because the wait uses scaled time, pausing or any timeScale
	/// of 0 stops the count.
	/// </summary>
	IEnumerator CountUpTimer () {
		time.transform.parent.gameObject.SetActive (true);	
		while (true) {

			yield return new WaitForSeconds (1);
				timer++;
		}
	}


	/// <summary>
	/// Lowers timer once per scaled second. When it reaches 0, it freezes time, shows the times-up
	/// canvas and stops engine and play-area sound. With time frozen, the next wait does not
	/// finish, so the count stays at 0.
	/// </summary>
	IEnumerator CountDownTimer () {
		time.transform.parent.gameObject.SetActive (true);	
		while (true) {

			yield return new WaitForSeconds (1);
				timer--;

			if (timer == 0) {
				Time.timeScale = 0;
				TimesUpCanvas.enabled = true;	

				GameObject forSound = GameObject.Find ("forSound");
				BGSound BGObj = forSound.GetComponent<BGSound> ();
				BGObj.EngineStop ();
				BGObj.PlayAreaStop ();

			}
		}
	}


	/// <summary>
	/// Acts only while the ready texture is shown, so clicks during a running boost do nothing.
	/// During the boost the gas, brake, settings and gearing buttons are disabled.
	/// </summary>
	public  void BoosterClick()
	{
		ClickSound ();
		if(BoosterImg.texture == BoosterT[0])
		{
			BoosterImg.texture = BoosterT[1];
			BoosterB.interactable = false;

			GameObject User = GameObject.FindWithTag("UserCar");
			DriveMe PlayerSc = User.GetComponent<DriveMe>();
			PlayerSc.BusterStart (); 

			gas123.interactable = false;
			brack123.interactable = false;
			setting123.interactable = false;
			gearing123.interactable = false;

			StartCoroutine ("BoosterStart");
		}
	}


	/// <summary>
	/// After 10 scaled seconds it restores the ready texture and re-enables every button that
	/// BoosterClick disabled. A pause lengthens the boost in real time.
	/// </summary>
	IEnumerator BoosterStart()
	{
		yield return new WaitForSeconds(10);
		BoosterImg.texture = BoosterT[0];
		BoosterB.interactable = true;
		gas123.interactable = true;
		brack123.interactable = true;
		setting123.interactable = true;
		gearing123.interactable = true;
		StopCoroutine ("BoosterStart");
	}


	/// <summary>
	/// Finds the car by its UserCar tag rather than through carIndex.
	/// </summary>
	public  void Reset123Car()
	{
		ClickSound ();
		GameObject User = GameObject.FindWithTag("UserCar");
		DriveMe PlayerSc = User.GetComponent<DriveMe>();
		PlayerSc.ResetCar (); 
	}

	/// <summary>
	/// Plays the button effect through BGSound and stays silent when forSound or BGSound is
	/// missing.
	/// </summary>
	void ClickSound()
	{
		GameObject forSound = GameObject.Find("forSound");
		if(forSound)
		{
			BGSound BGObj = forSound.GetComponent<BGSound>();
			if(BGObj)
			{
				BGObj.BTEffect();

			}
		}
	}

	public void Fire_On()
	{
		// This uses CamHandle's car array and re-reads the UserCar key, not the UserCar array and
		// carIndex held by this class.
		GetComponent<CamHandle>().UserCar[PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe>().Fire.Fire_On();
	}

	/// <summary>
	/// Uses the same car lookup as Fire_On and calls the fire component's off method.
	/// </summary>
	public void Fire_off()
	{
		GetComponent<CamHandle>().UserCar[PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe>().Fire.Fire_OFF();
	}

	/// <summary>
	/// Uses the same car lookup as Fire_On to launch a missile.
	/// </summary>
	public void Missile_Fire()
	{
		GetComponent<CamHandle>().UserCar[PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe>().Fire.Missile_Fire();
	}


	/// <summary>
	/// The opening animation plays only when the panel opens. While it is open, the pause and
	/// gearing buttons are not interactable.
	/// </summary>
	public void SettingClick()
	{
		if(set)
		{
			Setting.enabled = true;
			settin12.Play ();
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
	/// Hides the settings canvas first, so it is not left showing under the gearing panel. While
	/// gearing is open, pause and settings are not interactable.
	/// </summary>
	public void GearingClick()
	{
		Setting.enabled = false;


		if(gear)
		{
			Gearing.enabled = true;
			gearing12.Play ();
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
	/// Cycles the abs1 key between 0 and 1 and sets the controller's ABS to match. Start resets the
	/// key to 0, so the first click turns ABS on. Any other stored value leaves everything
	/// unchanged.
	/// </summary>
	public void ABSClick()
	{
		GameObject User = GameObject.FindWithTag("UserCar");
		RCC_CarControllerV3 UserCarScript = User.GetComponent<RCC_CarControllerV3>();

		int absonoff = PlayerPrefs.GetInt ("abs1");
		
		if (absonoff == 0) 
		{
			AbsON.texture = abs1;
			PlayerPrefs.SetInt ("abs1", 1);
			UserCarScript.ABS = true;
		} 
		else if (absonoff == 1) 
		{
			AbsON.texture = abs2;
			PlayerPrefs.SetInt ("abs1", 0);
			UserCarScript.ABS = false;
		}

	}



	/// <summary>
	/// Any nonzero stored value counts as on, so the click switches TCS off and stores 0.
	/// </summary>
	public void TCClick()
	{
		GameObject User = GameObject.FindWithTag("UserCar");
		RCC_CarControllerV3 UserCarScript = User.GetComponent<RCC_CarControllerV3>();

		int tconoff = PlayerPrefs.GetInt ("tc0");

		if (tconoff == 0) 
		{
			TcON.texture = tc2;
			PlayerPrefs.SetInt ("tc0", 1);
			UserCarScript.TCS = true;
		}
		else
		{
			TcON.texture = tc1;
			PlayerPrefs.SetInt ("tc0", 0);
			UserCarScript.TCS = false;
		}

	}

	/// <summary>
	/// Three-step cycle on rear0: 0 selects AWD and stores 1, 1 selects FWD and stores 2, and 2
	/// selects RWD and stores 0. Three clicks return to the starting drive type.
	/// </summary>
	public void RearClick()
	{
		GameObject User = GameObject.FindWithTag("UserCar");
		RCC_CarControllerV3 UserCarScript = User.GetComponent<RCC_CarControllerV3>();

		int rearonoff = PlayerPrefs.GetInt ("rear0");

		if (rearonoff == 0) 
		{
			Rear.texture = FXF;
			PlayerPrefs.SetInt ("rear0", 1);
			UserCarScript._wheelTypeChoise = RCC_CarControllerV3.WheelType.AWD;
		} 
		else if (rearonoff == 1) 
		{
			Rear.texture = Front;
			PlayerPrefs.SetInt ("rear0", 2);
			UserCarScript._wheelTypeChoise = RCC_CarControllerV3.WheelType.FWD;
		} 
		else if (rearonoff == 2) 
		{
			Rear.texture = rear1;
			PlayerPrefs.SetInt ("rear0", 0);
			UserCarScript._wheelTypeChoise = RCC_CarControllerV3.WheelType.RWD;
		}

	}


	/// <summary>
	/// Runs the same three-step drive-type cycle on auto0 and writes the same value to rear0, so
	/// the next RearClick continues from the type chosen here. After one click from 0, both keys
	/// hold 1 (AWD), and a following RearClick selects FWD.
	/// </summary>
	public void AutoClick()
	{
		GameObject User = GameObject.FindWithTag("UserCar");
		RCC_CarControllerV3 UserCarScript = User.GetComponent<RCC_CarControllerV3>();

		int autoonoff = PlayerPrefs.GetInt ("auto0");
		
		if (autoonoff == 0) 
		{
			Auto.texture = offroad;
			PlayerPrefs.SetInt ("auto0", 1);
			PlayerPrefs.SetInt ("rear0", 1);
			UserCarScript._wheelTypeChoise = RCC_CarControllerV3.WheelType.AWD;
		} 
		else if (autoonoff == 1) 
		{
			Auto.texture = none;
			PlayerPrefs.SetInt ("auto0", 2);
			PlayerPrefs.SetInt ("rear0", 2);
			UserCarScript._wheelTypeChoise = RCC_CarControllerV3.WheelType.FWD;
		} 
		else if (autoonoff == 2) 
		{
			Auto.texture = auto1;
			PlayerPrefs.SetInt ("auto0", 0);
			PlayerPrefs.SetInt ("rear0", 0);
			UserCarScript._wheelTypeChoise = RCC_CarControllerV3.WheelType.RWD;
		}
	}



	/// <summary>
	/// timeScale is global and is not reset by loading a scene, so it is set back to 1 before the
	/// reload.
	/// </summary>
	public void RestartClick()
	{
		GameObject forSound = GameObject.Find ("forSound");
		if(forSound)
		{
			Destroy (FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
			forSound.AddComponent<AudioListener>();
		}
		Time.timeScale = 1;
		Application.LoadLevel("CareerMode");

	}


	/// <summary>
	/// Sets the flag that Start reads to open the level picker instead of replaying the saved
	/// level.
	/// </summary>
	public void ChooseLevelClick()
	{
		GameObject forSound = GameObject.Find ("forSound");
		if(forSound)
		{
			Destroy (FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
			forSound.AddComponent<AudioListener>();
		}
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("SelectLevelClick", 1);
		Application.LoadLevel("CareerMode");
	}


	/// <summary>
	/// Requests an interstitial ad, if the Add object exists, before returning to the Splash scene.
	/// </summary>
	public void CancleClick()
	{
		GameObject forSound = GameObject.Find ("forSound");
		if(forSound)
		{
			Destroy (FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
			forSound.AddComponent<AudioListener>();
		}

		GameObject Add = GameObject.Find ("Add");
		if(Add)
		{
			GoogleMobileAdsDemoScript ads = Add.GetComponent<GoogleMobileAdsDemoScript>();
			ads.Show_I ();
		}

		Time.timeScale = 1;
		Application.LoadLevel ("Splash");
	}



	/// <summary>
	/// Finds the car by tag and asks its CarDamage2 component to repair it.
	/// </summary>
	public void RepairClick()
	{
		GameObject User = GameObject.FindWithTag("UserCar");
		CarDamage2 CarDam = User.GetComponent<CarDamage2>();
		CarDam.RepairCAR (); 
	}

	/// <summary>
	/// Finds the car by tag and passes the take-off request to its DriveMe component.
	/// </summary>
	public void PlaneClick()
	{
		GameObject User = GameObject.FindWithTag("UserCar");
		DriveMe PlayerSc = User.GetComponent<DriveMe>();
		PlayerSc.PlaneTakeClick (); 
	}

	/// <summary>
	/// Only the button images are switched off while DriveMe.IsFlyCar is set; the Button components
	/// themselves stay as they are.
	/// </summary>
	public void SettingGearDisable()
	{
		if (DriveMe.IsFlyCar) {
			setting123.image.enabled = false;
			gearing123.image.enabled = false;
		} else {
			setting123.image.enabled = true;
			gearing123.image.enabled = true;
		}
	}

	/// <summary>
	/// Freezing time also halts the timer coroutines and the booster wait, because both use scaled
	/// time.
	/// </summary>
	public void PauseClick()
	{
		Time.timeScale = 0;
		pause.enabled = true;
	}

	/// <summary>
	/// Requests a banner and then an interstitial, each only when the Add object and its component
	/// exist, and then loads Splash.
	/// </summary>
	public void HomeClick()
	{
		GameObject forSound = GameObject.Find ("forSound");
		if(forSound)
		{
			Destroy (FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
			forSound.AddComponent<AudioListener>();
		}

		Time.timeScale = 1;

		GameObject Add = GameObject.Find ("Add");
		if(Add)
		{
			GoogleMobileAdsDemoScript ads = Add.GetComponent<GoogleMobileAdsDemoScript>();
			if(ads)
			{
				ads.showB ();
			}
		}

		GameObject Add123 = GameObject.Find ("Add");
		if(Add123)
		{
			GoogleMobileAdsDemoScript ads = Add123.GetComponent<GoogleMobileAdsDemoScript>();
			if(ads)
			{
				ads.Show_I ();
			}
		}

		Application.LoadLevel ("Splash");
	}

	public void ResumeClick()
	{
		Time.timeScale = 1;
		pause.enabled = false;
	}

	/// <summary>
	/// Restores time before opening the more-games link through the Add object.
	/// </summary>
	public void MoregamesClick()
	{
		Time.timeScale = 1;
		GameObject Add = GameObject.Find ("Add");
		if(Add)
		{
			GoogleMobileAdsDemoScript ads = Add.GetComponent<GoogleMobileAdsDemoScript>();
			ads.MoreGamesLink();
		} 
	}

	/// <summary>
	/// Restores time before opening the rating link through the Add object.
	/// </summary>
	public void RateUsClick()
	{
		Time.timeScale = 1;
		GameObject Add = GameObject.Find ("Add");
		if(Add)
		{
			GoogleMobileAdsDemoScript ads = Add.GetComponent<GoogleMobileAdsDemoScript>();
			ads.RateUsLink();
		}
	}

	/// <summary>
	/// Hands the listener back to forSound and loads the car selection scene; timeScale is not
	/// changed here.
	/// </summary>
	public void NoInternetOk()
	{
		GameObject forSound = GameObject.Find ("forSound");
		if(forSound)
		{
			Destroy (FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
			forSound.AddComponent<AudioListener>();
		}
		NoInternetCanvas.enabled = false;
		Application.LoadLevel ("choosecar 1");
	}

	/// <summary>
	/// Saves ParkingPlace even for a locked level, but starts it only when unlockLevel is at least
	/// the requested number. With unlockLevel 4, level 4 starts, while level 5 is saved and nothing
	/// else happens.
	/// </summary>
	public void LevelNumber(int CareerLevelNo)
	{
		PlayerPrefs.SetInt ("ParkingPlace", CareerLevelNo);
		if(PlayerPrefs.GetInt ("unlockLevel") >= CareerLevelNo)
		{
			Levels();
		}
	}

	/// <summary>
	/// Returns to the Mode scene after handing the listener back to forSound and restoring time.
	/// </summary>
	public void ChooseLevelBack()
	{
		GameObject forSound = GameObject.Find ("forSound");
		if(forSound)
		{
			Destroy (FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
			forSound.AddComponent<AudioListener>();
		}

		Time.timeScale = 1;
		Application.LoadLevel ("Mode");
	}
	/// <summary>
	/// Like the other scene-leaving handlers, it moves the listener back to forSound before
	/// reloading.
	/// </summary>
	public void RetryClick()
	{
		GameObject forSound = GameObject.Find ("forSound");
		if(forSound)
		{
			Destroy (FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
			forSound.AddComponent<AudioListener>();
		}

		// At level 30 the same level reloads. Otherwise ParkingPlace is lowered by one before the
		// reload, and the reloaded Start uses that value; for example, 12 is saved as 11.
		int RetryValue = PlayerPrefs.GetInt ("ParkingPlace");
		if(RetryValue == 30)
		{
		Application.LoadLevel("CareerMode");
		return;
		}
		PlayerPrefs.SetInt ("ParkingPlace", RetryValue - 1);
		Application.LoadLevel("CareerMode");
	}

}
