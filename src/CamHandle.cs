using UnityEngine;

/// <summary>
/// Follow camera for the player car; it also activates only the car chosen in "UserCar".
/// </summary>
public class CamHandle : MonoBehaviour
{
    public GameObject[] UserCar;
    public float distance = 6.4f;
    public float height = 1.4f;
    public float rotationDamping = 1f;
    public float heightDamping = 2f;
    Vector3 rotationVector;

    float zoomRacio = 0.5f;
    float DefaultFOV = 50;
    int camint;

    public static CamHandle instance;

    int carIndex;

    // Use this for initialization
    void Start()
    {
        instance = this;
        carIndex = PlayerPrefs.GetInt("UserCar");
        foreach (GameObject t in UserCar)
        {
            t.SetActive(false);
        }

        // Only the chosen car stays active; a saved index past the array end would throw here.
        UserCar[carIndex].SetActive(true);
        FindObjectOfType<RCC_Camera>().playerCar = UserCar[carIndex].transform;
        this.transform.position = UserCar[carIndex].transform.position;
        this.transform.rotation = UserCar[carIndex].transform.rotation;
    }

    //make camera at late update
    void LateUpdate()
    {
        //calculate rotation angle
        float rotationAngle = rotationVector.y;

        //calculate height
        float currentHeight = UserCar[carIndex].transform.position.y + height;

        //get current euler angle
        float euler_angle_y = transform.eulerAngles.y;

        //calculate current height
        float current_height = transform.position.y;

        //convert euler angle to axis angle (slerp)
        euler_angle_y = Mathf.LerpAngle(euler_angle_y, rotationAngle, rotationDamping * Time.deltaTime);

        //make current height to last height
        current_height = Mathf.Lerp(current_height, currentHeight, heightDamping * Time.deltaTime);

        //change axis to rotation extent
        Quaternion euler_rotation = Quaternion.Euler(0, euler_angle_y, 0);

        //set possition of transform axis
        transform.position = UserCar[carIndex].transform.position;

        //reverse vector of transform axis
        transform.position -= euler_rotation * Vector3.forward * distance;

        //lock axis location by current height 
        transform.position = new Vector3(transform.position.x, current_height, transform.position.z);

        //make transform looking at y axis
        transform.LookAt(UserCar[carIndex].transform);
    }

    void FixedUpdate()
    {
        if (UserCar[carIndex].transform.InverseTransformDirection(UserCar[carIndex].GetComponent<Rigidbody>().velocity).z < -0.3f)
        {
            // When the car reverses faster than 0.3 units/s, the target angle is turned 140
            // degrees so the camera swings round to show where it is heading.
            rotationVector.y = UserCar[carIndex].transform.eulerAngles.y + 140;
        }
        else
        {
            rotationVector.y = UserCar[carIndex].transform.eulerAngles.y;
        }


        float speed = UserCar[carIndex].GetComponent<Rigidbody>().velocity.magnitude;
        // Field of view widens with speed, e.g. 20 m/s gives 50 + 10 = 60 degrees.
        GetComponent<Camera>().fieldOfView = DefaultFOV + speed * zoomRacio;
    }

    public void CamClick()
    {

        // Toggles the RCC camera height between 3 and 1.5 on each click.
        if (camint == 0)
        {
            FindObjectOfType<RCC_Camera>().TPSHeight = 3;
            camint = 1;
        }
        else if (camint == 1)
        {
            FindObjectOfType<RCC_Camera>().TPSHeight = 1.5f;
            camint = 0;
        }
    }

}
