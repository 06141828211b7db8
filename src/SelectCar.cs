/*
 * Runs the car-selection screen: GOList holds one object per car and exactly one is active at a
 * time. After every move the index of the shown car is written to "UserCar", so the next scene can
 * read it.
 */
using System.Collections;
using UnityEngine;


public class SelectCar : MonoBehaviour
{
	
	public GameObject[] GOList;
	int _currentID;
	int _currentID1;

	void Start()
	{
		// Puts time back to normal speed, since the time scale is global and carries over from an
		// earlier scene.
		Time.timeScale = 1.0f;

		_currentID = 0;
		PlayerPrefs.SetInt ("UserCar", _currentID);
		foreach (GameObject go in GOList)
			go.SetActive (false);
		ShowCar (_currentID);



	}

	void Update ()
	{
		
	}

	void BTSound ()
	{
		GameObject sounds = GameObject.Find ("forSound");
		BGSound audio = sounds.GetComponent<BGSound> ();
		audio.BTEffect ();
	}

	public void getLeftHit ()
	{
		BTSound ();
		ShowPrevious ();
		PlayerPrefs.SetInt ("UserCar", _currentID);
	}

	public void getRightHit ()
	{

		BTSound ();
		ShowNext ();
		PlayerPrefs.SetInt ("UserCar", _currentID);
	}


	void ShowNext ()
	{
		
		_currentID1++;
		ShowCar (_currentID + 1);



	}

	void ShowPrevious ()
	{
		
		_currentID1--;
		ShowCar (_currentID - 1);
	}

	void ShowCar (int ID)
	{

		// The index wraps both ways: with three cars, ShowNext from 2 asks for 3 and gets 0, and
		// ShowPrevious from 0 asks for -1 and gets 2.
		if (ID < 0) {
            
			ID = GOList.Length - 1;
		} else if (ID > GOList.Length - 1) {
            
			ID = 0;
		}
        
		// The old car is hidden before the index moves; with a single car both lines touch the
		// same object and it ends up shown.
		GOList [_currentID].SetActive (false);
		_currentID = ID;
		GOList [_currentID].SetActive (true);

	}

	public void back ()
	{
		
		BTSound ();
		Application.LoadLevel ("Splash");
	}

	public void Play ()
	{
        
		BTSound ();
		Application.LoadLevel ("Loading");
	}

	public void UnlockCarClick ()
	{
		BTSound ();
		// Started by name, so it needs a coroutine called "checkInternetConnection" on this
		// component.
		StartCoroutine ("checkInternetConnection");
	}

	IEnumerator checkInternetConnection ()
	{
		// With a connection the "Add" object shows its rewarded video; without one nothing more.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			GameObject go = GameObject.Find ("Add");
			if (go)
				go.GetComponent<GoogleMobileAdsDemoScript> ().Show_R ();
		}
		yield break;
	}
}
