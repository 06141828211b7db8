using UnityEngine;

public class CarRotation : MonoBehaviour
{

    public float rotationDegreesPerSecond = 10f;
    public float rotationDegreesAmount = 20f;
    float totalRotation = 10f;

    float degreesPerSecond = 20f;
    public bool rotate1 = true;

   

    // Use this for initialization
    void Start ()
    {
        // Restores normal time in case an earlier scene left the game paused.
        Time.timeScale = 1;
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(rotate1)
        {
            SwingOpen();
        }
	}

    void SwingOpen()
    {
        // Spins the object about its own up axis at rotationDegreesAmount degrees per second.
        transform.RotateAround(transform.position, transform.up,
                            Time.deltaTime * rotationDegreesAmount);
       
        // And update what is now our total rotation on this axis
        totalRotation += Time.deltaTime * degreesPerSecond;

    }


}
