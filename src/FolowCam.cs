/*
 * Chase camera: each LateUpdate, after the car has moved, it eases toward the car position plus
 * distance rotated into the car's frame, then turns to face the car using the car's up, with each
 * damping value multiplied by deltaTime.
 */
using UnityEngine;

public class FolowCam : MonoBehaviour {

    public Transform car;
    public Vector3 distance;
    public float positiondamping;
    public float rotationdamping;


    void Start () {
	}
	

	void Update () {
	
	}

    private void LateUpdate()
    {
        if (!car)
        {
            return;
        }
        Vector3 dir = car.position + (car.rotation * distance);
        Vector3 pos = Vector3.Lerp(transform.position, dir,
            positiondamping*Time.deltaTime);
        transform.position = pos;
        
        Quaternion rot = Quaternion.LookRotation(car.position - transform.position, car.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * rotationdamping);

    }
}
