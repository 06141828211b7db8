/*
 * A homing missile. Each frame it turns toward Target_AI and flies forward along its own facing.
 * Hitting a Road, CITY, Untagged or Meatal collider plays the explosion sound, spawns the Explose
 * effect at the contact point, and destroys both the missile and, after a delay, the effect.
 * Hitting an AICar collider also spawns an activated copy of Car_Prefab at that car's pose and
 * clears the shared weapon target.
 */
using UnityEngine;

public class MissileShoot : MonoBehaviour {
    public int Speed = 35;
    public GameObject Explose;
    public GameObject Target_AI;
    public GameObject Car_Prefab;
    Vector3 Carposition;
    public float radius = 5.0f;
    public BGSound Sound;
    public float power = 10.0f;
    MeshRenderer Render;

    // Use this for initialization
    void Start() {
        // Car_Prefab is kept inactive so it only acts as a template. Instantiate copies the
        // inactive state, so the AICar branch has to activate its copy.
        Car_Prefab.SetActive(false);
		GameObject soundBG = GameObject.Find("forSound");
		Sound = soundBG.GetComponent<BGSound>();


    }

    // Update is called once per frame
    void Update() {
        // With no target the missile neither turns nor moves.
        if (Target_AI != null) {
            Vector3 direction = Target_AI.transform.position - this.transform.position;

            Quaternion rotation = Quaternion.LookRotation(direction);
            // The turn rate depends on the frame rate. At 60 fps, 10 × deltaTime is about 0.17, so
            // each frame closes roughly a sixth of the remaining angle.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, 10 * Time.deltaTime);

            // Movement follows the current facing rather than the direction to the target, so the
            // missile curves in. Speed is in units per second.
            this.transform.position += transform.forward * Speed * Time.deltaTime;
        }

    }

    void OnCollisionEnter(Collision collision) {
        if (collision.collider.tag == "Road" || collision.collider.tag == "CITY") {
			Sound.Expode();
            ContactPoint contact = collision.contacts[0];
            // Turns the effect's up axis to match the surface normal, so the explosion sits flat
            // on whatever was hit.
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 pos = contact.point;
            GameObject newExplosion = Instantiate(Explose, pos, rot);
            Destroy(this.gameObject);
            Destroy(newExplosion, 1.5f);

        } else if (collision.collider.tag == "AICar") {
            Transform carposition = collision.gameObject.transform;
            // The copy takes the hit car's position and rotation. The hit car itself is not
            // destroyed in this method.
            GameObject instance = Instantiate(Car_Prefab, carposition.position, carposition.rotation);
            instance.SetActive(true);






			Sound.Expode();
            // Clears the target on the weapons singleton after an AI car is hit.
            weapons.instance.Shoot_Target = null;

            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 pos = contact.point;
            GameObject newExplosion = Instantiate(Explose, pos, rot);
            Destroy(this.gameObject);
            // In this branch and the two below, the effect is destroyed after 1.2 s, compared with
            // 1.5 s for Road and CITY hits.
            Destroy(newExplosion, 1.2f);

        } else if (collision.collider.tag == "Untagged") {
            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 pos = contact.point;
			Sound.Expode();
            GameObject newExplosion = Instantiate(Explose, pos, rot);
            Destroy(this.gameObject);
            Destroy(newExplosion, 1.2f);

        } else if (collision.collider.tag == "Meatal") {
            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 pos = contact.point;
			Sound.Expode();
            GameObject newExplosion = Instantiate(Explose, pos, rot);
            Destroy(this.gameObject);
            Destroy(newExplosion, 1.2f);
        }

    }


}
