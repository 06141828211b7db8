using UnityEngine;

/// <summary>
/// Mode selection screen; "CareerMode" 1 makes Loading open the career scene and DriveMe count its
/// checkpoints, 0 opens free drive.
/// </summary>
public class Mode : MonoBehaviour
{
    void ClickSound()
    {
        // BTEffect itself skips the click while "sound2" is 1.
        if (BGSound.Instance)
            BGSound.Instance.BTEffect();
    }

    public void FreeModeClick()
    {
        ClickSound();
        PlayerPrefs.SetInt("CareerMode", 0);
        Application.LoadLevel("Loading");
    }

    public void CareerModeClick()
    {
        ClickSound();
        PlayerPrefs.SetInt("CareerMode", 1);
        // CareerMode then opens on its level select rather than on a level never chosen.
        PlayerPrefs.SetInt("SelectLevelClick", 1);
        Application.LoadLevel("Loading");
    }

    public void Back()
    {
        ClickSound();
        Application.LoadLevel("ChooseTruck");
    }
}
