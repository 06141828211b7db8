/*
 * On spawn, pushes every rigidbody within radius (30 by default) with explosion force power and an
 * upward modifier of 3, then destroys itself after 2 seconds.
 */
using UnityEngine;

public class Expoed_Car : MonoBehaviour
{
    public float radius = 30F;
    public float power = 100F;


    void Start () {
       
        Vector3 pos = transform.position;
        Collider[] insHits = Physics.OverlapSphere(pos, radius);
        foreach (Collider insHit in insHits)
        {
            Rigidbody insRb = insHit.GetComponent<Rigidbody>();
            if (insRb != null)
            {
                insRb.AddExplosionForce(power, pos, radius, 3);
            }
        }
        Destroy(gameObject, 2);
    }
	


    void Update () {
	
	}
}
