/*
 * Drives a selection screen that shows one of the UserTrucks at a time and saves the shown index
 * under the "UserCar" PlayerPrefs key, which the driving scene reads to pick the player's vehicle.
 * Left and Right put the outgoing truck back to the local pose recorded when it was shown, hide
 * it, step the index with wraparound, show the next truck and record its pose. Start expects at
 * least three trucks and begins with the first. Play and Back play a click and load another scene.
 */
using UnityEngine;

public class ChooseTruck : MonoBehaviour
{
    public GameObject[] UserTrucks;

    Quaternion rot;
    Vector3 pos;

    int CurrentTruck;
    // Use this for initialization
    void Start()
    {
        // CurrentTruck is still 0 here, so the first truck is saved before any choice is made.
        PlayerPrefs.SetInt("UserCar", CurrentTruck);
        rot = UserTrucks[0].transform.localRotation;
        pos = UserTrucks[0].transform.localPosition;
        UserTrucks[0].SetActive(true);
        UserTrucks[1].SetActive(false);
        UserTrucks[2].SetActive(false);
    }

    void ClickSound()
    {

        int sound2 = PlayerPrefs.GetInt("sound2");
        // BTEffect checks "sound2" again, so both checks must agree for the click to play.
        if (sound2 != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            if (forSound)
            {
                BGSound BGObj = forSound.GetComponent<BGSound>();
                if (BGObj)
                    BGObj.BTEffect();
            }
        }
    }

    public void Left()
    {
        ClickSound();
        // Restores the pose saved when this truck was selected, undoing any movement while it was
        // displayed.
        UserTrucks[CurrentTruck].transform.localPosition = pos;
        UserTrucks[CurrentTruck].transform.localRotation = rot;

        UserTrucks[CurrentTruck].SetActive(false);

        CurrentTruck -= 1;

        // Stepping left from 0 wraps to the last truck, index 2 with three trucks.
        if (CurrentTruck < 0)
        {
            CurrentTruck = UserTrucks.Length-1;
        }

        UserTrucks[CurrentTruck].SetActive(true);

        rot = UserTrucks[CurrentTruck].transform.localRotation;
        pos = UserTrucks[CurrentTruck].transform.localPosition;

        PlayerPrefs.SetInt("UserCar", CurrentTruck);
    }

    public void Right()
    {
        ClickSound();
        UserTrucks[CurrentTruck].transform.localPosition = pos;
        UserTrucks[CurrentTruck].transform.localRotation = rot;

        UserTrucks[CurrentTruck].SetActive(false);

        CurrentTruck += 1;

        // Stepping right past the last truck wraps to index 0.
        if (CurrentTruck >= UserTrucks.Length)
        {
            CurrentTruck =0;
        }

        UserTrucks[CurrentTruck].SetActive(true);

        rot = UserTrucks[CurrentTruck].transform.localRotation;
        pos = UserTrucks[CurrentTruck].transform.localPosition;

        // Saving on every step means Play needs no separate save of the choice.
        PlayerPrefs.SetInt("UserCar", CurrentTruck);
    }

    public void Play()
    {
        ClickSound();
        Application.LoadLevel("Mode");
    }

    public void Back()
    {
        ClickSound();
        Application.LoadLevel("Splash");
    }
}
