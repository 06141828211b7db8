/*
 * Drives a walking pedestrian that loops over the child Transforms of pathGroup and reacts when a
 * collider tagged "UserCar" enters its trigger. On a hit it stops walking, plays "death" and the
 * female voice, and starts AccidentCheck. That loop checks every ten seconds and calls ResetMe
 * once the position stays the same. ResetMe puts the pedestrian back at its start position and
 * rotation with waypoint 0, restarts the walk animation and ends the loop, so the next hit is
 * counted again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterWalkinggirl : MonoBehaviour
{

    // Use this for initialization

    public float distance;
    List<Transform> path;
    public Transform pathGroup;
    public int curentObj;

    float ResetTime = 10f;

    Vector3 MyLastPosition;
    Vector3 MyStartPosition;
    Quaternion MyStartRotation;
    public float speed = 2;
    public bool Walk = true;
    bool Reset = true;

    void Start()
    {
        GetPath();
        MyStartPosition = transform.position;
        MyStartRotation = transform.rotation;
        MyLastPosition = transform.position;
    }
    void GetPath()
    {
        // Besides the waypoints, the list holds pathGroup itself as its first element.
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


    void GetSteer()
    {
        // Uses straight-line distance, height included; below distance the next waypoint becomes
        // the target, wrapping to 0 after the last.
        float dist = Vector3.Distance(transform.position, path[curentObj].position);

        if (dist < distance)
        {
            curentObj++;

        }

        if (curentObj >= path.Count)
        {
            curentObj = 0;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (Walk)
        {
            GetSteer();
            transform.LookAt(path[curentObj]);
            // Turns to face the waypoint, then steps speed units per second along the new forward.
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        }
    }
    public void ResetMe()
    {
        transform.position = MyStartPosition;
        transform.rotation = MyStartRotation;
        // Restarts the route from index 0, not from the inspector's starting curentObj.
        curentObj = 0;
        this.GetComponent<Animation>().Play("walk");
        this.GetComponent<Animation>().Stop("death");
        Walk = true;
        Reset = true;
        // Since AccidentCheck calls ResetMe, this ends that same running loop.
        StopCoroutine("AccidentCheck");
    }

    IEnumerator AccidentCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(ResetTime);

            // The first check compares against the position saved at the hit, and the pedestrian
            // is already standing still by then.
            if (MyLastPosition == transform.position)
            {
                ResetMe();
            }

            MyLastPosition = transform.position;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (Reset)
        {
            if (other.gameObject.tag == "UserCar")
            {
                Walk = false;
                MyLastPosition = transform.position;
                // Each hit starts an AccidentCheck loop, and ResetMe stops it, so one runs at a time.
                StartCoroutine("AccidentCheck");
                this.GetComponent<Animation>().Stop("C1");
                this.GetComponent<Animation>().Play("death");
                // Plays the voice only if an object named "forSound" with a BGSound exists.
                GameObject forSound = GameObject.Find("forSound");
                if (forSound)
                {
                    BGSound BGObj = forSound.GetComponent<BGSound>();
                    if (BGObj)
                        BGObj.CharacteGirlON();
                }

                // Blocks repeat hits from restarting the animation and the coroutine until the
                // reset.
                Reset = false;
            }
        }
    }
}
