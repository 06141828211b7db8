/*
 * Runs a car's boost, flight and checkpoint logic on top of the RCC_CarControllerV3 on the same
 * object. PlaneTakeClick plays the wing animation and sets IsFan. Update then lifts the car off
 * once speed reaches 40, flies it forward and steers it from the joystick's local offset, while
 * StartSkyFly sets IsTriger after 1.5 s and FanFlag sets DestroyFan after 3 s. CITY-tagged ground,
 * collisions and triggers can fold the wings and clear the flight flags, and a FAN collider hit
 * after DestroyFan breaks that Fan. Checkpoint triggers advance the CareerMode counter when the
 * stored ParkingPlace level uses that colour, and kinematicss pauses the game for game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DriveMe : MonoBehaviour
{
    /// <summary>
    /// Parent of the reset spots; Start collects it and its child transforms into path, replacing
    /// whatever path held in the Inspector.
    /// </summary>
    public Transform ResetPoint;
    public List<Transform> path;
    private Transform[] path_objs;
    /// <summary>
    /// The spot ResetCar last chose; it keeps its value between calls.
    /// </summary>
    private Transform closestTransform;

    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;

    /// <summary>
    /// Static, so every DriveMe shares one flight state, and Start sets it back to false whenever a
    /// car starts. It is true from lift-off until a landing, a crash or the button clears it.
    /// </summary>
    public static bool IsFlyCar = false;
    /// <summary>
    /// Set by PlaneTakeClick when the wings unfold; lift-off needs it together with a speed of at
    /// least 40.
    /// </summary>
    public bool IsFan;
    /// <summary>
    /// Set by StartSkyFly 1.5 s after lift-off. It gates auto-levelling and the fold-back branches,
    /// so they cannot fire at the moment the car leaves the ground.
    /// </summary>
    private bool IsTriger;
    /// <summary>
    /// Turns true 3 s after unfolding (FanFlag); only after that do CITY hits on a FAN collider
    /// break a fan.
    /// </summary>
    public bool DestroyFan;
    /// <summary>
    /// Set by Fan.ItsMe for a fan whose Imain is 1. While it is true the car cannot lift off, and
    /// CITY contact clears flight without the fold animation.
    /// </summary>
    public bool IsMainFan;
    /// <summary>
    /// Forward flight speed, in local units per second.
    /// </summary>
    private float MoveSkySpeed = 10f;
    public RawImage planeimg;
    public Texture planegreen;
    public Texture planered;
    /// <summary>
    /// Effect objects shown while boosting or with the wings out, and hidden on landing or crash.
    /// </summary>
    public GameObject[] particle;


    /// <summary>
    /// Filled on each flying frame by WheelCheck.
    /// </summary>
    private WheelHit WheelHitRL;
    private WheelHit WheelHitRR;
    private WheelHit WheelHitFL;
    private WheelHit WheelHitFR;
    /// <summary>
    /// Copy of the stored CareerMode value: 1 selects the career rules in kinematicss and
    /// OnTriggerEnter, and any other value means free drive.
    /// </summary>
    public int CareerModePlayArea;
    /// <summary>
    /// Its local position is read as the stick deflection; the stick counts as centred only when
    /// both axes are exactly 0.
    /// </summary>
    public Transform JoyObject;
    public GameObject JoyStick;
    public RCC_CarControllerV3 RCCV3;

    public Animation Flying;
    public weapons Fire;

    private void Start()
    {
        RCCV3 = GetComponent<RCC_CarControllerV3>();
        // GetInt returns 0 for a key that was never saved, which counts as free drive.
        CareerModePlayArea = PlayerPrefs.GetInt("CareerMode");
        IsFlyCar = false;
        foreach (GameObject obj in particle)
        {
            obj.SetActive(false);
        }
        // Must run before ResetCar can find a spot.
        getPathForReset();
        JoyStick.SetActive(false);
    }

    private void ClickSound()
    {
        // A missing key reads as 0, so clicks make a sound unless sound2 was saved as 1.
        int sound = PlayerPrefs.GetInt("sound2");
        if (sound != 1)
        {
            GameObject soundeffect = GameObject.Find("forSound");
            if (soundeffect)
            {
                BGSound soundplay = soundeffect.GetComponent<BGSound>();
                if (soundplay)
                {
                    soundplay.BTEffect();
                }
            }
        }
    }

    private void getPathForReset()
    {
        // GetComponentsInChildren includes ResetPoint itself, so the parent is also a reset spot;
        // the filter only drops the car's own transform.
        path_objs = ResetPoint.GetComponentsInChildren<Transform>();
        path = new List<Transform>();
        foreach (Transform path_obj in path_objs)
        {
            if (path_obj != transform)
            {
                path.Add(path_obj);
            }
        }
    }

    public void ResetCar()
    {
        ClickSound();
        if (gameObject.activeSelf)
        {
            // The start value 1e9 is larger than any scene distance, so the first spot always
            // becomes the candidate. A later spot replaces it only when strictly closer, so a tie
            // keeps the earlier spot.
            var distance = 1e+009f;
            var position = transform.position;
            foreach (var path_part in path)
            {
                var curDistance = Vector3.Distance(position, path_part.position);
                if (curDistance < distance)
                {
                    distance = curDistance;
                    closestTransform = path_part;
                }
            }
            transform.position = closestTransform.position;
            transform.rotation = closestTransform.rotation;
            // Clearing the velocity stops the car from carrying its old speed into the reset spot.
            transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Shows the effects, turns the plane icon green and saves plane as 1. This is the same state
    /// PlaneTakeClick sets when the saved value was 0.
    /// </summary>
    public void ResetPlaneImage()
    {
        foreach (GameObject obj in particle)
        {
            obj.SetActive(true);
        }
        planeimg.texture = planegreen;
        PlayerPrefs.SetInt("plane", 1);
    }

    public void BusterStart()
    {
        // Started by name so it can be stopped by name; calling this again while a boost runs
        // stops the first timer, so the boost lasts 10 seconds from the last call.
        StopCoroutine("BusterOff");
        StartCoroutine("BusterOff");
        foreach (GameObject obj in particle)
        {
            obj.SetActive(true);
        }
        // Releases every brake and clears wheel motor torque, then gives the controller full gas,
        // 5000 engine torque and an 80 top speed.
        RearLeftWheel.brakeTorque = 0;
        RearRightWheel.brakeTorque = 0;
        FrontLeftWheel.brakeTorque = 0;
        FrontRightWheel.brakeTorque = 0;
        RearLeftWheel.motorTorque = 0;
        RearRightWheel.motorTorque = 0;
        FrontLeftWheel.motorTorque = 0;
        FrontRightWheel.motorTorque = 0;
        RCCV3.boostInput = 2f;
        RCCV3.gasInput = 1;
        RCCV3.engineTorque = 5000;
        RCCV3.maxspeed = 80;
    }

    /// <summary>
    /// After 10 s it hides the effects and sets boost 1, gas 0, torque 1200 and top speed 60. These
    /// fixed values replace whatever the controller had before the boost. WaitForSeconds runs on
    /// scaled time, so a pause with timeScale 0 holds the timer.
    /// </summary>
    private IEnumerator BusterOff()
    {
        yield return new WaitForSeconds(10f);
        foreach (GameObject obj in particle)
        {
            obj.SetActive(false);
        }
        Debug.Log(RCCV3.gasInput);
        RCCV3.boostInput = 1f;
        RCCV3.gasInput = 0;
        RCCV3.engineTorque = 1200;
        RCCV3.maxspeed = 60;
        StopCoroutine("BusterOff");
    }



    private void Update()
    {
        // Feeds the current speed to the shared sound object each frame, when one exists.
        if (BGSound.Instance) BGSound.Instance.CurentSpeed = RCCV3.speed;
        if (!IsFlyCar)
        {
            // Lift-off rule: wings out, no main fan broken, and a speed of at least 40 in the
            // controller's units. For example, 39.9 keeps the car driving, while 40 lifts it off
            // in that frame.
            if (IsFan && !IsMainFan && RCCV3.speed >= 40)
            {
                // Gravity goes off, and the wheels brake with no motor torque, so from here
                // Translate moves the car rather than the wheels. StartSkyFly continues the
                // take-off 1.5 s later.
                GetComponent<Rigidbody>().useGravity = false;
                StartCoroutine("StartSkyFly");
                // Setting this in the same frame keeps the next frame from starting StartSkyFly
                // again.
                IsFlyCar = true;
                RCCV3.isFlying = true;
                RearLeftWheel.brakeTorque = RCCV3.brakeTorque;
                RearRightWheel.brakeTorque = RCCV3.brakeTorque;
                FrontLeftWheel.brakeTorque = RCCV3.brakeTorque;
                FrontRightWheel.brakeTorque = RCCV3.brakeTorque;
                RearLeftWheel.motorTorque = 0;
                RearRightWheel.motorTorque = 0;
                FrontLeftWheel.motorTorque = 0;
                FrontRightWheel.motorTorque = 0;
            }
        }
        else
        {
            // Moves along the car's own forward axis at 10 units per second by default, apart from
            // the physics speed.
            transform.Translate(Vector3.forward * Time.deltaTime * MoveSkySpeed);
            // Repeated on every flying frame, including the FindObjectOfType scene search.
            FindObjectOfType<RCC_MobileButtons>().isflying = true;
            JoyStick.SetActive(true);

            // Stick x turns yaw by x/2 and roll by -x/2, and stick y pitches by -y/3, in degrees
            // per frame (not scaled by deltaTime). For example, an offset of (20, -30) rotates the
            // car by (10, 10, -10) this frame.
            float JoyX = JoyObject.transform.localPosition.x;
            float YCar = JoyX / 2;
            float ZCar = -JoyX / 2;
            float JoyY = JoyObject.transform.localPosition.y;
            float XCar = -JoyY / 3;
            transform.Rotate(XCar, YCar, ZCar);

            // Auto-levelling runs only when the stick is exactly centred and IsTriger is set; any
            // nonzero offset, however small, skips it.
            if (JoyObject.transform.localPosition.x == 0)
            {
                if (JoyObject.transform.localPosition.y == 0)
                {
                    if (IsTriger)
                    {
                        float ZC = 0;
                        float XC = 0;
                        // Euler angles run from 0 to 360, so a tilt past 180 aims at 360 and a
                        // smaller one at 0, levelling toward the nearer upright. For example, roll
                        // 350 targets 360, which is 10° away, and roll 20 targets 0. Yaw is kept.
                        if (transform.eulerAngles.z > 180)
                        {
                            ZC = 360f;
                        }
                        if (transform.eulerAngles.x > 180)
                        {
                            XC = 360;
                        }
                        Vector3 rot = new Vector3(XC, transform.eulerAngles.y, ZC);
                        // Blends the angle vector toward the target by a deltaTime fraction each
                        // frame, so the car eases level instead of snapping.
                        transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, rot, Time.deltaTime * 1f);
                    }
                }
            }

            // The ground check runs only while flying.
            WheelCheck();
        }
        // Caps the height at 40 world units in every state, flying or not, by clamping y each
        // frame.
        if (transform.position.y > 40f)
        {
            transform.position = new Vector3(transform.position.x, 40f, transform.position.z);
        }
    }

    private void WheelCheck()
    {
        // The | operator asks all four wheels, so each hit is this frame's; a wheel in the air has
        // no collider.
        if (FrontLeftWheel.GetGroundHit(out WheelHitFL) | FrontRightWheel.GetGroundHit(out WheelHitFR) | RearLeftWheel.GetGroundHit(out WheelHitRL) | RearRightWheel.GetGroundHit(out WheelHitRR))
        {
            // Only CITY-tagged ground ends flight. A wheel without a hit has a null collider, and
            // ?. makes that side compare false instead of throwing.
            if (WheelHitFL.collider?.gameObject.tag == "CITY" || WheelHitFR.collider?.gameObject.tag == "CITY" || WheelHitRL.collider?.gameObject.tag == "CITY" || WheelHitRR.collider?.gameObject.tag == "CITY")
            {
                foreach (GameObject obj in particle)
                {
                    obj.SetActive(false);
                }
                // With a main fan broken, touching the city ground clears all flight state at
                // once, without playing the fold animation.
                if (IsMainFan)
                {
                    GetComponent<Rigidbody>().useGravity = true;
                    GetComponent<Rigidbody>().isKinematic = false;
                    IsFlyCar = false;
                    IsFan = false;
                    IsTriger = false;
                    RCCV3.isFlying = false;
                    FindObjectOfType<RCC_MobileButtons>().isflying = false;
                    StopCoroutine("StartSkyFly");
                    StopCoroutine("FanFlag");
                    JoyStick.SetActive(false);
                }
                // Done on every CITY ground hit, main fan or not, and restores the saved
                // controller layout.
                FindObjectOfType<RCC_MobileButtons>().isflying = false;
                FindObjectOfType<RCC_MobileButtons>().ChangeController(PlayerPrefs.GetInt("Controller"));
            
                // Reached only when the main-fan branch above has not already cleared the flags.
                // It plays the wing animation backwards, turns the icon red and saves plane as 0.
                if (IsFan && IsFlyCar && IsTriger)
                {
                    planeimg.texture = planered;
                    PlayerPrefs.SetInt("plane", 0);
                    Flying["Take 001"].speed = -1f;
                    Flying.Play("Take 001");
                    GetComponent<Rigidbody>().useGravity = true;
                    GetComponent<Rigidbody>().isKinematic = false;
                    IsFlyCar = false;
                    IsFan = false;
                    IsTriger = false;
                    DestroyFan = false;
                    RCCV3.isFlying = false;
                    StopCoroutine("StartSkyFly");
                    StopCoroutine("FanFlag");
                    foreach (GameObject obj in particle)
                    {
                        obj.SetActive(false);
                    }
                    JoyStick.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Reloads the scene named Main.
    /// </summary>
    public void RestartClick()
    {
        Application.LoadLevel("Main");
    }

    public void PlaneTakeClick()
    {
        ClickSound();
        // The icon and the saved plane value flip from the stored value, not from IsFan;
        // ResetPlaneImage and the fold-back branches also write this key.
        int plane = PlayerPrefs.GetInt("plane");
        if (plane == 0)
        {
            planeimg.texture = planegreen;
            PlayerPrefs.SetInt("plane", 1);
        }
        else
        {
            planeimg.texture = planered;
            PlayerPrefs.SetInt("plane", 0);
        }
        if (IsFan == false)
        {
            // Plays the wing animation forward and starts the 3 s FanFlag timer; lift-off itself
            // waits until Update sees a speed of 40.
            Flying["Take 001"].speed = 1;
            Flying.Play("Take 001");
            IsFan = true;
            StartCoroutine("FanFlag");
            foreach (GameObject obj in particle)
            {
                obj.SetActive(true);
            }
        }
        else if (IsFan)
        {
            Flying["Take 001"].speed = -1;
            // Reverse playback starts from the clip's end, so the wings fold back from fully open.
            Flying["Take 001"].time = Flying["Take 001"].length;
            Flying.Play("Take 001");
            // Restores gravity and the controls and clears every flight flag, the same reset the
            // CITY contacts perform.
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
            FindObjectOfType<RCC_MobileButtons>().ChangeController(PlayerPrefs.GetInt("Controller"));
            FindObjectOfType<RCC_MobileButtons>().isflying = false;
            foreach (GameObject obj in particle)
            {
                obj.SetActive(false);
            }
            IsFlyCar = false;
            IsFan = false;
            IsTriger = false;
            DestroyFan = false;
            RCCV3.isFlying = false;
            StopCoroutine("StartSkyFly");
            StopCoroutine("FanFlag");
            JoyStick.SetActive(false);
        }
    }

    /// <summary>
    /// Game over: freezes the car body and enables the game-over UI from the Main Camera's
    /// CareerMode or playarea, depending on CareerModePlayArea.
    /// </summary>
    public void kinematicss()
    {

        GetComponent<Rigidbody>().isKinematic = true;
        if (CareerModePlayArea == 1)
        {
            var camOB = GameObject.Find("Main Camera");
            var dmCareer = camOB.GetComponent<CareerMode>();
            dmCareer.GameoverCanvas.enabled = true;

        }
        else
        {
            var camOB = GameObject.Find("Main Camera");
            var dmFreeDrive = camOB.GetComponent<playarea>();
            dmFreeDrive.GameOverAlert.enabled = true;
        }
        // Shows the interstitial only when an object named Add carries the ad script.
        GameObject adobj = GameObject.Find("Add");
        if (adobj)
        {
            GoogleMobileAdsDemoScript scobj = adobj.GetComponent<GoogleMobileAdsDemoScript>();
            if (scobj)
            {
                scobj.Show_I();
            }
        }

        // Muting and timeScale 0 pause the game. The WaitForSeconds coroutines here use scaled
        // time, so they stop advancing until timeScale changes.
        AudioListener.volume = 0;
        Time.timeScale = 0;
    }

    private void OnCollisionEnter(Collision collision)
    {
      
        // Every CITY collision plays the accident sound, whatever the flight state.
        if (collision.gameObject.tag == "CITY")
        {
            GameObject soundeffect = GameObject.Find("forSound");
            if (soundeffect)
            {
                BGSound soundplay = soundeffect.GetComponent<BGSound>();
                if (soundplay)
                {
                    soundplay.AccidentPlay();
                }
            }
            if (DestroyFan)
            {
                // Only the first contact point is examined, and it counts only when this car's own
                // collider at that contact is tagged FAN.
                if (collision.contacts[0].thisCollider.gameObject.tag == "FAN")
                {
                    ContactPoint contact = collision.contacts[0];
                    // Loads the Sparks prefab from a Resources folder and removes it after 1 s.
                    GameObject sparks =
                        Instantiate(Resources.Load("Sparks"), contact.point, Quaternion.identity) as GameObject;
                    Destroy(sparks, 1f);
                    // Looks for a Fan on the hit collider or its children. Fan.ItsMe acts once per
                    // fan and may set IsMainFan.
                    Fan fan = collision.contacts[0].thisCollider.gameObject.GetComponentInChildren<Fan>();
                    foreach (GameObject obj in particle)
                    {
                        obj.SetActive(false);
                    }
                    if (fan != null)
                    {
                        fan.ItsMe();
                    }
                    // ItsMe may have just set IsMainFan, so breaking the main fan clears flight in
                    // the same collision.
                    if (IsMainFan)
                    {
                        GetComponent<Rigidbody>().useGravity = true;
                        GetComponent<Rigidbody>().isKinematic = false;
                        IsFlyCar = false;
                        IsFan = false;
                        IsTriger = false;
                        StopCoroutine("StartSkyFly");
                        StopCoroutine("FanFlag");
                    }
                    FindObjectOfType<RCC_MobileButtons>().ChangeController(PlayerPrefs.GetInt("Controller"));
                    FindObjectOfType<RCC_MobileButtons>().isflying = false;
                    JoyStick.SetActive(false);
                    RCCV3.isFlying = false;
                }
            }
            // Runs after the fan check, so any flight the main fan has not cleared still folds
            // back on a CITY hit once IsTriger is set.
            if (IsFan && IsFlyCar && IsTriger)
            {
                planeimg.texture = planered;
                PlayerPrefs.SetInt("plane", 0);
                Flying["Take 001"].speed = -1f;
                Flying.Play("Take 001");
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().isKinematic = false;
                FindObjectOfType<RCC_MobileButtons>().ChangeController(PlayerPrefs.GetInt("Controller"));
                FindObjectOfType<RCC_MobileButtons>().isflying = false;
                RCCV3.isFlying = false;
                IsFlyCar = false;
                IsFan = false;
                IsTriger = false;
                DestroyFan = false;
                StopCoroutine("StartSkyFly");
                StopCoroutine("FanFlag");
                foreach (GameObject obj in particle)
                {
                    obj.SetActive(false);
                }
                JoyStick.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CheckPoint")
        {
            GameObject soundeffect = GameObject.Find("forSound");
            if (soundeffect)
            {
                BGSound soundplay = soundeffect.GetComponent<BGSound>();
                if (soundplay)
                {
                    soundplay.PointCollect.Play();
                }
            }
            // The checkpoint is destroyed whether or not it counts toward the career total, and in
            // free drive too.
            Destroy(other.gameObject);
            if (CareerModePlayArea == 1)
            {
                GameObject finish = GameObject.FindWithTag("MainCamera");
                if (finish)
                {
                    CareerMode carmain = finish.GetComponent<CareerMode>();
                    if (carmain)
                    {
                        // Levels 5 and under count every plain checkpoint; above 5, only levels
                        // 10, 20, 21, 22, 25, 27 and 28 do.
                        if (PlayerPrefs.GetInt("ParkingPlace") <= 5)
                        {
                            carmain.CurrentCheckPoint++;
                            // The counter uses two-digit numbers, so 3 of 12 shows ": 03/12". Game
                            // over fires only on exact equality, so a count already past TargetCP
                            // will not trigger it.
                            carmain.CheckPointText.text = ": " + carmain.CurrentCheckPoint.ToString("00") + "/" + carmain.TargetCP.ToString("00");
                            if (carmain.CurrentCheckPoint == carmain.TargetCP)
                            {
                                finish.GetComponent<GameOver>().gameover();
                            }
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("ParkingPlace") == 10 || PlayerPrefs.GetInt("ParkingPlace") == 20 ||
                                PlayerPrefs.GetInt("ParkingPlace") == 21 || PlayerPrefs.GetInt("ParkingPlace") == 22 ||
                                PlayerPrefs.GetInt("ParkingPlace") == 25 || PlayerPrefs.GetInt("ParkingPlace") == 27 || PlayerPrefs.GetInt("ParkingPlace") == 28)
                            {
                                carmain.CurrentCheckPoint++;
                                carmain.CheckPointText.text = ": " + carmain.CurrentCheckPoint.ToString("00") + "/" + carmain.TargetCP.ToString("00");
                                if (carmain.CurrentCheckPoint == carmain.TargetCP)
                                {
                                    finish.GetComponent<GameOver>().gameover();
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (other.gameObject.tag == "RedCheckPoint")
        {
            GameObject soundeffect = GameObject.Find("forSound");
            if (soundeffect)
            {
                BGSound soundplay = soundeffect.GetComponent<BGSound>();
                if (soundplay)
                {
                    soundplay.PointCollect.Play();
                }
            }
            Destroy(other.gameObject);
            if (CareerModePlayArea == 1)
            {
                GameObject finish = GameObject.FindWithTag("MainCamera");
                if (finish)
                {
                    CareerMode carmain = finish.GetComponent<CareerMode>();
                    if (carmain)
                    {
                        // The ≤ tests overlap, so this accepts any level up to 15, plus 24, 29 and
                        // 30.
                        if (PlayerPrefs.GetInt("ParkingPlace") <= 7 || PlayerPrefs.GetInt("ParkingPlace") <= 12 || PlayerPrefs.GetInt("ParkingPlace") <= 15 || PlayerPrefs.GetInt("ParkingPlace") == 24
                            || PlayerPrefs.GetInt("ParkingPlace") == 29
                            || PlayerPrefs.GetInt("ParkingPlace") == 30)
                        {
                            carmain.CurrentCheckPoint++;
                            carmain.CheckPointText.text = ": " + carmain.CurrentCheckPoint.ToString("00") + "/" + carmain.TargetCP.ToString("00");
                            if (carmain.CurrentCheckPoint == carmain.TargetCP)
                            {
                                finish.GetComponent<GameOver>().gameover();
                            }
                        }
                    }
                }
            }
        }
        else if (other.gameObject.tag == "GreenCheckPoint")
        {
            GameObject soundeffect = GameObject.Find("forSound");
            if (soundeffect)
            {
                BGSound soundplay = soundeffect.GetComponent<BGSound>();
                if (soundplay)
                {
                    soundplay.PointCollect.Play();
                }
            }
            Destroy(other.gameObject);
            if (CareerModePlayArea == 1)
            {
                GameObject finish = GameObject.FindWithTag("MainCamera");
                if (finish)
                {
                    CareerMode carmain = finish.GetComponent<CareerMode>();
                    if (carmain)
                    {
                        // The ≤ tests overlap, so this accepts any level up to 13, plus 17, 18 and
                        // 23.
                        if (PlayerPrefs.GetInt("ParkingPlace") <= 9 || PlayerPrefs.GetInt("ParkingPlace") <= 13
                            || PlayerPrefs.GetInt("ParkingPlace") == 17 || PlayerPrefs.GetInt("ParkingPlace") == 18
                            || PlayerPrefs.GetInt("ParkingPlace") == 23)
                        {
                            carmain.CurrentCheckPoint++;
                            carmain.CheckPointText.text = ": " + carmain.CurrentCheckPoint.ToString("00") + "/" + carmain.TargetCP.ToString("00");
                            if (carmain.CurrentCheckPoint == carmain.TargetCP)
                            {
                                finish.GetComponent<GameOver>().gameover();
                            }
                        }
                    }
                }
            }
        }
        else if (other.gameObject.tag == "YellowCheckPoint")
        {
            GameObject soundeffect = GameObject.Find("forSound");
            if (soundeffect)
            {
                BGSound soundplay = soundeffect.GetComponent<BGSound>();
                if (soundplay)
                {
                    soundplay.PointCollect.Play();
                }
            }
            Destroy(other.gameObject);
            if (CareerModePlayArea == 1)
            {
                GameObject finish = GameObject.FindWithTag("MainCamera");
                if (finish)
                {
                    CareerMode carmain = finish.GetComponent<CareerMode>();
                    if (carmain)
                    {
                        // Level 24 also counts red points, so on that level both colours add to
                        // the same counter.
                        if (PlayerPrefs.GetInt("ParkingPlace") == 11 || PlayerPrefs.GetInt("ParkingPlace") == 24 || PlayerPrefs.GetInt("ParkingPlace") == 26)
                        {
                            carmain.CurrentCheckPoint++;
                            carmain.CheckPointText.text = ": " + carmain.CurrentCheckPoint.ToString("00") + "/" + carmain.TargetCP.ToString("00");
                            if (carmain.CurrentCheckPoint == carmain.TargetCP)
                            {
                                finish.GetComponent<GameOver>().gameover();
                            }
                        }
                    }
                }
            }
        }
        else if (other.gameObject.tag == "BlueCheckPoint")
        {
            GameObject soundeffect = GameObject.Find("forSound");
            if (soundeffect)
            {
                BGSound soundplay = soundeffect.GetComponent<BGSound>();
                if (soundplay)
                {
                    soundplay.PointCollect.Play();
                }
            }
            Destroy(other.gameObject);
            if (CareerModePlayArea == 1)
            {
                GameObject finish = GameObject.FindWithTag("MainCamera");
                if (finish)
                {
                    CareerMode carmain = finish.GetComponent<CareerMode>();
                    if (carmain)
                    {
                        // Level 29 also counts red points, and both colours advance the same
                        // total.
                        if (PlayerPrefs.GetInt("ParkingPlace") == 14 || PlayerPrefs.GetInt("ParkingPlace") == 29)
                        {
                            carmain.CurrentCheckPoint++;
                            carmain.CheckPointText.text = ": " + carmain.CurrentCheckPoint.ToString("00") + "/" + carmain.TargetCP.ToString("00");
                            if (carmain.CurrentCheckPoint == carmain.TargetCP)
                            {
                                finish.GetComponent<GameOver>().gameover();
                            }
                        }
                    }
                }
            }
        }
        else if (other.gameObject.tag == "PinkCheckPoint")
        {
            GameObject soundeffect = GameObject.Find("forSound");
            if (soundeffect)
            {
                BGSound soundplay = soundeffect.GetComponent<BGSound>();
                if (soundplay)
                {
                    soundplay.PointCollect.Play();
                }
            }
            Destroy(other.gameObject);
            if (CareerModePlayArea == 1)
            {
                GameObject finish = GameObject.FindWithTag("MainCamera");
                if (finish)
                {
                    CareerMode carmain = finish.GetComponent<CareerMode>();
                    if (carmain)
                    {
                        // Level 23 shares this counter with green points, and level 30 with red.
                        if (PlayerPrefs.GetInt("ParkingPlace") == 16 || PlayerPrefs.GetInt("ParkingPlace") == 19 || PlayerPrefs.GetInt("ParkingPlace") == 23
                            || PlayerPrefs.GetInt("ParkingPlace") == 30)
                        {
                            carmain.CurrentCheckPoint++;
                            carmain.CheckPointText.text = ": " + carmain.CurrentCheckPoint.ToString("00") + "/" + carmain.TargetCP.ToString("00");
                            if (carmain.CurrentCheckPoint == carmain.TargetCP)
                            {
                                finish.GetComponent<GameOver>().gameover();
                            }
                        }
                    }
                }
            }
        }
        // A separate if, so it is checked after the checkpoint chain. A CITY trigger folds the
        // wings only once IsTriger is set.
        if (other.gameObject.tag == "CITY")
        {
            if (IsFan && IsFlyCar && IsTriger)
            {
                Flying["Take 001"].speed = -1f;
                Flying["Take 001"].time = Flying["Take 001"].length;
                Flying.Play("Take 001");
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().isKinematic = false;
                FindObjectOfType<RCC_MobileButtons>().ChangeController(PlayerPrefs.GetInt("Controller"));
                FindObjectOfType<RCC_MobileButtons>().isflying = false;
                IsFlyCar = false;
                IsFan = false;
                IsTriger = false;
                DestroyFan = false;
                RCCV3.isFlying = false;
                StopCoroutine("StartSkyFly");
                StopCoroutine("FanFlag");
                foreach (GameObject obj in particle)
                {
                    obj.SetActive(false);
                }
                JoyStick.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits 1.5 s after lift-off, then, unless a main fan is broken, sets IsTriger and holds the
    /// body kinematic for 0.1 s before making it dynamic again without gravity.
    /// </summary>
    private IEnumerator StartSkyFly()
    {
        yield return new WaitForSeconds(1.5f);
        if(!IsMainFan)
        {
            GetComponent<Rigidbody>().isKinematic = true;
            IsTriger = true;
            yield return new WaitForSeconds(0.1f);
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Rigidbody>().useGravity = false;
        }
    }

    /// <summary>
    /// Fan collisions start to count 3 s after unfolding; the fold-back paths stop this by name if
    /// the wings close sooner.
    /// </summary>
    private IEnumerator FanFlag()
    {
        yield return new WaitForSeconds(3f);
        DestroyFan = true;
    }
}
