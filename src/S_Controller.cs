/*
 * Handles the buttons of a controller-choice canvas. Each choice plays the shared click effect
 * unless the stored "sound2" flag is 1, writes its number to PlayerPrefs and hides
 * ControllerCanvas, so the pick is left in those keys for other scripts to read.
 */
using UnityEngine;

public class S_Controller : MonoBehaviour
{
	
	public Canvas ControllerCanvas;

	//0-wheel // 1-arrows //2-accelaration //3-joystick
	void Start()
	{
		// Every time this component starts, the stored choice goes back to 0, so a pick made in an
		// earlier run of the scene does not carry over.
		PlayerPrefs.SetInt ("Input_Controllers",0);
	}

	public void button ()
	{
		int sound2 = PlayerPrefs.GetInt ("sound2");
		if (sound2 != 1) {
      
			// Like Splash.ClickSound, a missing "forSound" object skips the click effect.
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				audio.BTEffect ();
			}
		}
		// Both keys get the same number here, while joystick further down sets only
		// "Input_Controllers" and leaves "Controller" at its earlier value.
		PlayerPrefs.SetInt ("Input_Controllers",1);
		PlayerPrefs.SetInt ("Controller",1);
		this.ControllerCanvas.enabled = false;
	}


	public void acceleration ()
	{
		int sound2 = PlayerPrefs.GetInt ("sound2");
		if (sound2 != 1) {
       
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				audio.BTEffect ();
			}
		}
		PlayerPrefs.SetInt ("Input_Controllers",2);
		PlayerPrefs.SetInt ("Controller",2);
		this.ControllerCanvas.enabled = false;
	}


	public void joystick ()
	{
		int sound2 = PlayerPrefs.GetInt ("sound2");
		if (sound2 != 1) {
        
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				audio.BTEffect ();
			}
		}
		PlayerPrefs.SetInt ("Input_Controllers",3);
		this.ControllerCanvas.enabled = false;
	}


	public void wheel ()
	{
		int sound2 = PlayerPrefs.GetInt ("sound2");
		if (sound2 != 1) {
       
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				audio.BTEffect ();
			}
		}
		PlayerPrefs.SetInt ("Input_Controllers",0);
		PlayerPrefs.SetInt ("Controller",0);
		this.ControllerCanvas.enabled = false;
	}


	public void back ()
	{
		
		int sound2 = PlayerPrefs.GetInt ("sound2");
		if (sound2 != 1) {
    
			GameObject sounds = GameObject.Find ("forSound");
			if (sounds) {
				BGSound audio = sounds.GetComponent<BGSound> ();
				audio.BTEffect ();
			}
		}

		// Back only hides the canvas and writes no key, so the choice stored before it stays in
		// place.
		this.ControllerCanvas.enabled = false;
	}
}
