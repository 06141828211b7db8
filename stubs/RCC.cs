// Stand-in for the car-controller package (RCC): the controller's settings that the game's scripts
// set, its speed from the car's Rigidbody, the car camera and the mobile buttons.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public enum WheelType { FWD, RWD, AWD }

    public bool ABS, TCS = true;
    public WheelType _wheelTypeChoise = WheelType.RWD;
    public float boostInput = 1f, gasInput, engineTorque = 1200f, maxspeed = 60f, brakeTorque = 2000f;
    public bool isFlying;

    /// <summary>Speed in km/h.</summary>
    public float speed => GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
    public float TPSHeight = 1.5f;
}

public class RCC_MobileButtons : MonoBehaviour
{
    public bool isflying;
    /// <summary>The controller in use (the game's "Controller" pref: 0 wheel, 1 arrows, 2 tilt).</summary>
    public int controller;
    public void ChangeController(int index) => controller = index;
}
