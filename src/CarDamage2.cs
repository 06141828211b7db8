/*
 * Returns the DriveMe on this object to flying: it replays "Take 001" at normal speed, shows the
 * wings again, swaps the fan flags, sets each child Fan's Check to 0 and calls ResetPlaneImage.
 */
using UnityEngine;

public class CarDamage2 : MonoBehaviour {

    public GameObject[] Wings;

    public void RepairCAR()
    {
        GetComponent<DriveMe>().Flying["Take 001"].speed = 1f;
        GetComponent<DriveMe>().Flying.Play("Take 001");
        foreach (GameObject g in Wings)
        {
            g.SetActive(true);
        }

        GetComponent<DriveMe>().IsMainFan = false;
        GetComponent<DriveMe>().IsFan = true;

        Fan[] fans = GetComponentsInChildren<Fan>();
        foreach( Fan fan in fans)
        {
            fan.Check = 0;
        }
        GetComponent<DriveMe>().ResetPlaneImage();
    }

}
