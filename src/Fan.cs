/*
 * Breakable fan piece: Start finds the root DriveMe, and the first ItsMe call (Check from 0 to 1)
 * sets IsMainFan when Imain is 1, spawns Wings for 5 s and hides the fan.
 */
using UnityEngine;

public class Fan : MonoBehaviour
{
    public DriveMe DM;
    public int Imain;
    public int Check;
    public GameObject Wings;


    private void Start()
    {
        DM = transform.root.GetComponent<DriveMe>();
    }
    public void ItsMe()
    {
        if (Check == 0)
        {
            Check = 1;
            if (Imain == 1)
            {
                DM.IsMainFan = true;
            }
            GameObject wings = Instantiate(Wings, transform.position, transform.rotation);
            Destroy(wings, 5f);
            gameObject.SetActive(false);
        }
    }
}
