/*
 * Drives the main menu. On start it restores the music and sound-effect states from PlayerPrefs,
 * asks the "Add" object for a banner and decides whether to show the rating prompt; the public
 * methods then serve the menu buttons. Music and effects use parallel keys: "sound1", "soundImage"
 * and "allSound" with MusicT, and "sound2", "soundImage1" and "allSound1" with SoundT. A stored 1
 * in "sound1" or "sound2" means that channel is off, and panels are Canvases toggled through their
 * enabled flag.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Splash : MonoBehaviour
{
	
	public UnityEngine.UI.RawImage MusicOnOff;
	public UnityEngine.UI.RawImage MusicMid;
	public UnityEngine.UI.RawImage SoundOnOff;
	public UnityEngine.UI.RawImage SoundMid;
	public Texture[] MusicT;
	public Texture[] SoundT;

	public Canvas RateAlert;
	public Canvas setting;
	public Canvas control;
	public Canvas ExitC;

	// Use this for initialization
	void Start ()
	{
		// A game over mutes the listener, and its volume is global like the time scale.
		AudioListener.volume = 1;


		// On the first run "FCheck" reads as 0. musicOnOff then sees "sound1" at 0, stops the
		// music and stores 1, but the lines after it store 0 again. The allSound check below
		// therefore runs VolumeONOFF with "soundImage" at 0, and the music ends up playing with
		// the MusicT[0] image.
		int FCheck = PlayerPrefs.GetInt ("FCheck");
		if (FCheck == 0) {
			musicOnOff ();
			PlayerPrefs.SetInt ("FCheck", 50);
			PlayerPrefs.SetInt ("sound1", 0);
			PlayerPrefs.SetInt ("soundImage", 0);
		}

		int allSound = PlayerPrefs.GetInt ("allSound");
		if (allSound == 1) {
			VolumeONOFF ();
		}


		// The same first-run sequence for effects ends with "sound2" at 0, so click effects play.
		int FCheck1 = PlayerPrefs.GetInt ("FCheck1");
		if (FCheck1 == 0) {
			musicOnOff1 ();
			PlayerPrefs.SetInt ("FCheck1", 50);
			PlayerPrefs.SetInt ("sound2", 0);
			PlayerPrefs.SetInt ("soundImage1", 0);
		}
		
		int allSound1 = PlayerPrefs.GetInt ("allSound1");
		if (allSound1 == 1) {
			VolumeONOFF1 ();
		}

		StartCoroutine ("DisplayAdds");

		setting.enabled = false;
		control.enabled = false;

		// The prompt is shown on each start until RateClick has raised "Rate" to 2; RateLaterClick
		// leaves the count as it is.
		if (PlayerPrefs.GetInt ("Rate") < 2) {
			RateAlert.enabled = true;
		} else {
			RateAlert.enabled = false;
		}
	}

	void ClickSound ()
	{
		int sound2 = PlayerPrefs.GetInt ("sound2");
		if (sound2 != 1) {
    
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				if (audio) {
					audio.BTEffect ();
				}
			}
		}
	}

	IEnumerator DisplayAdds ()
	{
         
		yield return new WaitForSeconds (0.01f);

		GameObject go = GameObject.Find ("Add");
		if (go) {
			GoogleMobileAdsDemoScript script = go.GetComponent<GoogleMobileAdsDemoScript> ();
			if (script) {
				script.showB ();
			}
		}
	}

	#region Sounds
	/// <summary>
	/// Toggles the music. With "sound1" at 0 it stops the background track, shows MusicT[1] and
	/// hides MusicMid; otherwise it starts the track and shows MusicT[0] with MusicMid. Both
	/// branches stop the play-area sound and set "allSound" to 1, which makes the next Start replay
	/// the stored state through VolumeONOFF.
	/// </summary>
	public void musicOnOff ()
	{

		ClickSound ();

		int sound1 = PlayerPrefs.GetInt ("sound1");
		if (sound1 == 0) {
			
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				if (audio) {
					audio.bgStop ();
					audio.PlayAreaStop ();

				}
			}
			MusicOnOff.texture = MusicT [1];
			MusicMid.enabled = false;
			PlayerPrefs.SetInt ("sound1", 1);
			PlayerPrefs.SetInt ("allSound", 1);
			PlayerPrefs.SetInt ("soundImage", 1);



		} else {
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				if (audio) {
					audio.bgPlay ();
					audio.PlayAreaStop ();

				}
			}
			MusicOnOff.texture = MusicT [0];
			MusicMid.enabled = true;
			PlayerPrefs.SetInt ("sound1", 0);
			PlayerPrefs.SetInt ("allSound", 1);
			PlayerPrefs.SetInt ("soundImage", 0);

		}

	}

	/// <summary>
	/// Reapplies the stored music state without writing any key. It reads "soundImage" rather than
	/// "sound1", and musicOnOff writes the two together.
	/// </summary>
	void VolumeONOFF ()
	{
		
		int soundImage = PlayerPrefs.GetInt ("soundImage");
		if (soundImage != 1) {
			
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				if (audio) {
					audio.bgPlay ();
					audio.PlayAreaStop ();

				}
			}
			MusicOnOff.texture = MusicT [0];
			MusicMid.enabled = true;
		} else {
			
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				if (audio) {
					audio.bgStop ();
					audio.PlayAreaStop ();

				}
			}
			MusicOnOff.texture = MusicT [1];
			MusicMid.enabled = false;

		}

	}


	/// <summary>
	/// The same toggle for effects, keyed on "sound2". Both branches call EngineStop, so only the
	/// image and the stored keys differ.
	/// </summary>
	public void musicOnOff1 ()
	{

		// This runs before the flag flips, so switching effects off still plays its click and
		// switching them on does not.
		ClickSound ();

		int sound2 = PlayerPrefs.GetInt ("sound2");
		if (sound2 == 0) {
            
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				if (audio) {
					audio.EngineStop ();
				}
			}
			SoundOnOff.texture = SoundT [1];
			SoundMid.enabled = false;
			PlayerPrefs.SetInt ("sound2", 1);
			PlayerPrefs.SetInt ("allSound1", 1);
			PlayerPrefs.SetInt ("soundImage1", 1);



		} else {
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				if (audio) {
                    
					audio.EngineStop ();
				}
			}
			SoundMid.enabled = true;
			SoundOnOff.texture = SoundT [0];
			PlayerPrefs.SetInt ("sound2", 0);
			PlayerPrefs.SetInt ("allSound1", 1);
			PlayerPrefs.SetInt ("soundImage1", 0);

		}

	}

	/// <summary>
	/// Works like VolumeONOFF for effects: both branches call EngineStop, and only the SoundT image
	/// and SoundMid differ.
	/// </summary>
	void VolumeONOFF1 ()
	{
		
		int soundImage1 = PlayerPrefs.GetInt ("soundImage1");
		if (soundImage1 != 1) {
			
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				if (audio) {
                    

					audio.EngineStop ();
				}
			}
			SoundOnOff.texture = SoundT [0];
			SoundMid.enabled = true;
		} else {
			
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				if (audio) {
                    
					audio.EngineStop ();
				}
			}
			SoundOnOff.texture = SoundT [1];
			SoundMid.enabled = false;
		}

	}
	#endregion
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void Play ()
	{
		
		ClickSound ();
		Application.LoadLevel ("ChooseTruck");
	}

	public void RateUS ()
	{
		ClickSound ();
		GameObject go = GameObject.Find ("Add");
		if (go) {
			GoogleMobileAdsDemoScript script = go.GetComponent<GoogleMobileAdsDemoScript> ();
			if (script) {
				script.RateUsLink ();
			}
		}
	}

	public void MoreGame ()
	{
		ClickSound ();
		GameObject go = GameObject.Find ("Add");
		if (go) {
			GoogleMobileAdsDemoScript script = go.GetComponent<GoogleMobileAdsDemoScript> ();
			if (script) {
				script.MoreGamesLink ();
			}
		}
	}

	public void Exit_Open ()
	{
		ClickSound ();
		GameObject go = GameObject.Find ("Add");
		if (go) {
			GoogleMobileAdsDemoScript script = go.GetComponent<GoogleMobileAdsDemoScript> ();
			if (script) {
				script.Show_I ();
			}
		}
		// The interstitial is requested first and the exit dialog appears three seconds later;
		// Invoke finds Exit by name, so renaming that method breaks this.
		Invoke ("Exit", 3.0f);
	}

	void Exit ()
	{
		ExitC.enabled = true;
	}

	public void Yes_Exit ()
	{
		ClickSound ();
		Application.Quit ();
	}

	public void no_Exit ()
	{
		ClickSound ();
		ExitC.enabled = false;
	}

	public void settingClick ()
	{
		ClickSound ();
		setting.enabled = true;
	}

	public void settingCloeClick ()
	{
		ClickSound ();
		setting.enabled = false;
	}


	public void RateClick ()
	{
		ClickSound ();
		// A missing key reads as 0, so the first press stores 1 and the second stores 2.
		PlayerPrefs.SetInt ("Rate", PlayerPrefs.GetInt ("Rate") + 1);

		GameObject go = GameObject.Find ("Add");
		if (go) {
			GoogleMobileAdsDemoScript script = go.GetComponent<GoogleMobileAdsDemoScript> ();
			script.RateUsLink ();
		}
		RateAlert.enabled = false;
	}

	public void RateLaterClick ()
	{
		ClickSound ();
		RateAlert.enabled = false;
	}


	public void ContolClick ()
	{
		// Unlike the other buttons, opening and closing the control panel plays no click sound.
		control.enabled = true;
	}

	public void ContolClickClose ()
	{
		control.enabled = false;
	}

	public void PrivacyPolicyClick ()
	{
		Application.OpenURL ("http://studio.example/privacy_policy.php");
	}
}
