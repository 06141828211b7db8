/*
 * An enemy car drives a loop of waypoints on its wheel colliders, switches to chasing the player's
 * chosen car when it comes within 40 units, and goes back to patrolling beyond 75. Update picks
 * the mode each frame. GetSteer or GetSteerFor_Ai then sets the front wheel angle and a topSpeed,
 * and RunJeep applies motor or brake torque against that limit. While chasing, the car fires at
 * the player. ResetMe puts it back at its start pose with full health; it runs when a chase ends,
 * when AccidentCheck finds the car stuck, or after missile or bullet hits, and only when Reset was
 * set to true first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_Car : MonoBehaviour
{
    public float speed;
    float currentSpeed1;
    float currentSpeed=0;
    public float distance;
    public Transform Gun_EndPosition;
    public Transform Bullet;
    public GameObject Muzzle;

    public float maxTroque=20;
    public float TurnSpeed = 6;
    public float MaxSpeed = 25;
    float topSpeed = 25;
    float decellarationSpeed = 100;

    public Vector3 centerofMass1;
    public Rigidbody MyCarRB;

    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;

    List<Transform> path;
    public Transform pathGroup;
    public int curentObj;

    Vector3 MyOldPosition;
    Quaternion MyOldRotation;

    public float ForceShoot = 5000;
    public float MuzzleLifeTime = 0.2f;
    Vector3 MyLastPosition;

    int DefaultValue;
    float maxsteer = 50;

    UnityEngine.AI.NavMeshAgent Agent;

    public Transform Target;

    public bool IsRunnable = true;
    float ResetTime = 10f;
    public bool Reset = true;
    float Distance;
    public float radius = 30f;
    bool Patrol = true;

    public LookPlayer LookPlayer;
    float nextFire = 0;

    public MeshRenderer Body;
    public int Demage =10;

    int ChaseMarker = 0;
    public int LifeAI = 0;
    // Use this for initialization
    void Start()
    {
        LifeAI = 100;
        Demage = 25;
        Agent = this.GetComponent<UnityEngine.AI.NavMeshAgent>();
        MyOldPosition = this.transform.position;
        MyOldRotation = this.transform.rotation;
        // The target is the UserCar entry chosen by the saved "UserCar" index, so a CamHandle must
        // exist in the scene and that index must be in range.
        Target = FindObjectOfType<CamHandle>().UserCar[PlayerPrefs.GetInt("UserCar")].transform;
        MyCarRB.centerOfMass = centerofMass1;
        GetPath();
        MyLastPosition = this.transform.position;
        StartCoroutine("AccidentCheck");
        // Keeps the inspector's starting waypoint so ResetMe can restore it.
        DefaultValue = curentObj;
    }

    void Update()
    {
        Distance = Vector3.Distance(Target.position,this.transform.position);
        
        // Between 40 and 75 units neither branch runs, so the car keeps whichever mode it last
        // had.
        if (Distance <= 40)
        {         
                Patrol = false;
            Agent.enabled = true;
            // ChaseMarker is 5 once the player has come close; only then does dropping past 75 units
            // trigger a single reset, after which ChaseMarker becomes 1000 so it does not repeat.
            ChaseMarker = 5;
        }
        else  if(Distance >= 75)
        {
            Patrol = true;
            Agent.enabled = false;
            if (ChaseMarker == 5)
            {
                Reset = true;
                ResetMe();
                ChaseMarker = 1000;
            }
        }
        // Each call starts a new Set_Target coroutine, which reads Distance half a second later.
        StartCoroutine("Set_Target");
        if (IsRunnable)
        {
           if (Patrol)
           {
                GetSteer();
                RunJeep();
           }
            else if(!Patrol)
            {
                // In chase mode the agent gets the target as its destination, but steering and
                // torque still come from the wheel code below.
                Agent.enabled = true;
                Agent.SetDestination(Target.transform.position);
                GetSteerFor_Ai();
                RunJeep();
            }
        }

        // Fires only while chasing and the player is between 2 and 25 units away, at most once per
        // 0.5 s as timed by nextFire.
        if (!Patrol)
        {
            if (Distance < 25)
            {
                if (Distance > 2)
                {
                    LookPlayer.look = true;
                    if (nextFire <= Time.time)
                    {
                        nextFire = Time.time + 0.5f;
                        Ai_Fire();
                    }
                }
            }


          
        }
    }

    IEnumerator Set_Target()
    {
        yield return new WaitForSeconds(0.5f);
        // Within 5 units the body turns kinematic and IsRunnable goes false, so Update stops
        // driving until a later check finds the target farther away.
        if (Distance > 5)
        {
            IsRunnable = true;
            GetComponent<Rigidbody>().isKinematic = false;
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = true;
            IsRunnable = false;
        }
        
    }


    void GetPath()
    {
        // GetComponentsInChildren also returns pathGroup's own Transform first, and only this
        // car's transform is skipped, so the group root is itself the first waypoint.
        Transform[] PathTransforms = pathGroup.GetComponentsInChildren<Transform>();
        path = new List<Transform>();

        foreach (Transform path_obj in PathTransforms)
        {
            if (path_obj != transform)
            {
                path.Add(path_obj);
            }
        }
    }

    void GetSteerFor_Ai()
    {
        Vector3 delta = (Target.position - this.transform.position);
        Quaternion rotation = Quaternion.LookRotation(delta);

        // Turns the body itself toward the target at a rate of deltaTime per frame, on top of the
        // wheel steering.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, Time.deltaTime * 1f);

        Vector3 steerVector = transform.InverseTransformPoint(new Vector3(Target.position.x, this.transform.position.y, Target.position.z));
        // The target is moved to the car's height and into local space, so x over magnitude is the
        // sine of the bearing. A point 10 ahead and 10 to the right gives 0.707, which times 50 is
        // a steer of about 35 degrees.
        float steer = maxsteer * (steerVector.x / steerVector.magnitude);
        FrontLeftWheel.steerAngle = steer;
        FrontRightWheel.steerAngle = steer;

        // In chase mode the waypoint index still advances, measured against the target instead of
        // a waypoint, so patrol resumes from a shifted index.
        if (steerVector.magnitude <= distance)
        {
            curentObj++;

        }
        if (curentObj >= path.Count)
        {
            curentObj = 0;
        }

        if (steerVector.magnitude <= 5)
        {
            topSpeed = TurnSpeed;
        }
        else
        {
            topSpeed = MaxSpeed;
        }
    }
    void GetSteer()
    {
        // Needs a non-empty path, because curentObj indexes it directly.
        Vector3 steerVector = transform.InverseTransformPoint(new Vector3(path[curentObj].position.x, transform.position.y, path[curentObj].position.z));
        float steer = maxsteer * (steerVector.x / steerVector.magnitude);
        FrontLeftWheel.steerAngle = steer;
        FrontRightWheel.steerAngle = steer;

        if (steerVector.magnitude <= distance)
        {
            curentObj++;

        }

        if (curentObj >= path.Count)
        {
            curentObj = 0;
        }

        // Within 5 units of the waypoint the limit drops to TurnSpeed (6 by default), so the car
        // slows for the turn.
        if (steerVector.magnitude <= 5)
        {
            topSpeed = TurnSpeed;
        }
        else
        {
            topSpeed = MaxSpeed;
        }
    }

    void RunJeep()
    {
        // Converts m/s to km/h for comparison with topSpeed. At 8 m/s this gives 28.8, above 25,
        // so the else branch brakes.
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        if (speed <= topSpeed)
        {
            RearLeftWheel.motorTorque = maxTroque;
            RearRightWheel.motorTorque = maxTroque;

            RearLeftWheel.brakeTorque = 0;
            RearRightWheel.brakeTorque = 0;
            FrontLeftWheel.brakeTorque = 0;
            FrontRightWheel.brakeTorque = 0;
        }
        else
        {
            // Over the limit, the rear wheels get a small reverse torque and a brake torque of
            // 100, while the front brakes keep their last value.
            RearLeftWheel.motorTorque = -1;
            RearRightWheel.motorTorque = -1;

            RearLeftWheel.brakeTorque = decellarationSpeed;
            RearRightWheel.brakeTorque = decellarationSpeed;
        }
    }

    public void ResetMe()
    {
        // Clearing Reset here lets one request cause only one reset; every caller sets Reset to
        // true just before calling.
        if (Reset)
        {
            Reset = false;
            this.transform.position = MyOldPosition;
            this.transform.rotation = MyOldRotation;
           curentObj = DefaultValue;
           IsRunnable = true;
            Patrol = true;
            Agent.enabled = false;
            LifeAI = 100;
            Demage = 25;
        }
    }


    IEnumerator AccidentCheck()
    {
        while (true)
        {

            yield return new WaitForSeconds(ResetTime);

            // Only x and z count, rounded to 2 decimals, so a car that has not moved on the ground
            // over ResetTime (10 s) is treated as stuck.
            var x = System.Math.Round(this.transform.position.x, 2);
            var z = System.Math.Round(this.transform.position.z, 2);
            var lastX = System.Math.Round(MyLastPosition.x, 2);
            var lastZ = System.Math.Round(MyLastPosition.z, 2);
            if (lastX == x && lastZ == z)
            {
                Reset = true;
                ResetMe();
            }

            MyLastPosition = this.transform.position;
        }


    }
    public void BreakCar()
    {
        // RunJeep sets these brake torques back to zero on its next call while the car is under
        // topSpeed.
        RearLeftWheel.brakeTorque = 30000;
        RearRightWheel.brakeTorque = 30000;
        FrontLeftWheel.brakeTorque = 30000;
        FrontRightWheel.brakeTorque = 30000;
    }

    public void Ai_Fire()
    {
        GameObject Flash = Instantiate(Muzzle, Gun_EndPosition.position, Gun_EndPosition.rotation);

        Transform bullet = Instantiate(Bullet.transform, Gun_EndPosition.position, Gun_EndPosition.rotation);

        // The bullet gets a force only if it has a Rigidbody; the flash is removed after
        // MuzzleLifeTime.
        if (bullet.GetComponent<Rigidbody>())

            bullet.GetComponent<Rigidbody>().AddForce(Gun_EndPosition.forward * ForceShoot);

        if (Flash)
            Destroy(Flash, MuzzleLifeTime);
    }


    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Missile_Tag")
        {
            Reset = true;
            // The reset is delayed 0.1 s through Invoke, so the collision finishes first.
            Invoke("ResetMe", 0.1f);
        }else if(collision.collider.tag == "Bullet")
        {
            // Demage starts at 25 in Start and ResetMe, so 25 bullet hits bring LifeAI to 0 and reset
            // the car.
            this.Demage -= 1;
            // LifeAI copies Demage, so after the first hit health reads 24 instead of counting
            // down from 100.
            this.LifeAI = Demage;
            Debug.Log(LifeAI);
            if (LifeAI <= 0)
            {
                Reset = true;
                Invoke("ResetMe", 0.1f);
            }
        }
    }
}
