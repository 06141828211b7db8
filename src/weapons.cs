/*
 * Fires bullets and missiles from sets of launch transforms and tracks an on-screen target tagged
 * "AI_R". Start stores itself in the static instance, caches the AI's MeshRenderer and starts
 * FindAi, which looks it up again every 0.3 s. Update sets Shoot_Target to the AI object only
 * while that renderer is visible. Fire_On and Fire_OFF toggle FireC, and Update fires a bullet
 * volley every 0.2 s while it is set. Missile_Fire limits Fire_Missile to one volley per 1.3 s,
 * and each missile either gets the current target or is launched by physics force when there is
 * none.
 */
using UnityEngine;
using System.Collections;

public class weapons : MonoBehaviour {

    public Transform[] GunEnd_position;
    public Transform Missile;

    public GameObject Muzzle;

    public float FireRate = 0.1f;
    public float ForceShoot = 8000;
    public float Missile_Shoot = 3500;

    public float MuzzleLifeTime = 0.2f;

    public bool FireC;

    public Transform[] Missile_End_Position;
    public Transform Missile_Object;
    public GameObject Missile_Muzzle;
    
    public GameObject Shoot_Target;
    public MeshRenderer bodyRenderer;

    /// <summary>
    /// Holds the most recently started weapons component.
    /// </summary>
    public static weapons instance;

    float nextBullet, nextMissile;

    public BGSound Sound;
	// Use this for initialization
	void Start () {
        instance = this;
        GameObject AI = GameObject.FindWithTag("AI_R");
        if (AI) bodyRenderer = AI.GetComponent<MeshRenderer>();
        StartCoroutine("FindAi");
        GameObject Fsound = GameObject.Find("forSound");
        // Button sounds come from the BGSound on the persistent "forSound" object.
        Sound = Fsound.GetComponent<BGSound>();
	}

    /// <summary>
    /// Refreshes the cached renderer every 0.3 s, so a newly spawned AI is picked up without a
    /// per-frame search.
    /// </summary>
    IEnumerator FindAi()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.3f);
            GameObject AI = GameObject.FindWithTag("AI_R");
            if (AI) bodyRenderer = AI.GetComponent<MeshRenderer>();
        }
    }
	
	// Update is called once per frame
	void Update () {
        if(Shoot_Target == null)
        {
            GameObject AI = GameObject.FindWithTag("AI_R");
            if (AI) bodyRenderer = AI.GetComponent<MeshRenderer>();
        }

        if(FireC)
        {
            if (nextBullet <= Time.time)
            {
                // nextBullet starts at 0, so the first volley is immediate; after that this fixed
                // 0.2 s gap in scaled time sets the rate.
                nextBullet = Time.time + 0.2f;
                Fire_Bullet();
            }
        }

        // isVisible is true when any camera renders the mesh, so a target is set only when the AI
        // is on screen; with no AI body there is no target.
        if (bodyRenderer && bodyRenderer.isVisible)
        {
            Shoot_Target = bodyRenderer.gameObject;
        }
        else
        {
            Shoot_Target = null;
        }
	}

    /// <summary>
    /// For each barrel, it spawns a muzzle effect and a bullet and plays the gun sound. Bullets
    /// with a Rigidbody get a push of ForceShoot along the barrel's forward direction and are
    /// destroyed after 2 s; muzzles last MuzzleLifeTime.
    /// </summary>
    public void Fire_Bullet()
    {
        for (int i = 0; i < GunEnd_position.Length; i++)
        {
            GameObject muzzle = Instantiate(Muzzle, GunEnd_position[i].position, GunEnd_position[i].rotation);
            Transform bullet = Instantiate(Missile, GunEnd_position[i].position, GunEnd_position[i].rotation);

            Sound.Fire_Gun();

            if (bullet.GetComponent<Rigidbody>())
            {
                bullet.GetComponent<Rigidbody>().AddForce(GunEnd_position[i].forward * ForceShoot);
                Destroy(bullet.gameObject, 2);
            }


            if (muzzle)
            {
                Destroy(muzzle, MuzzleLifeTime);
            }
        }
    }

    public void Fire_On()
    {
        FireC = true;
    }
    public void Fire_OFF()
    {
        FireC = false;
    }

    public void Fire_Missile()
    {
        for (int i = 0; i < Missile_End_Position.Length; i++)
        {
            GameObject muzzle = Instantiate(Missile_Muzzle, Missile_End_Position[i].position, Missile_End_Position[i].rotation);
            Sound.missile_Fire_Sound();
            if (muzzle)
            {
                Destroy(muzzle, MuzzleLifeTime);
            }
        }
        Debug.Log(Shoot_Target);
            if (Shoot_Target != null)
            {
                for (int i = 0; i < Missile_End_Position.Length; i++)
                {
                    // The target is written onto the Missile_Object template before each
                    // Instantiate, so the clone starts from a template that already holds the
                    // target.
                    Missile_Object.GetComponent<MissileShoot>().Target_AI = Shoot_Target;
                    Instantiate(Missile_Object, Missile_End_Position[i].position, Missile_End_Position[i].rotation);
                }
            }
            else
            {
                // With no target, the template's Target_AI is cleared. Each clone gets a new
                // Rigidbody with continuous collision detection and a push of Missile_Shoot along
                // its launch direction.
                for (int i = 0; i < Missile_End_Position.Length; i++)
                {
                    Missile_Object.GetComponent<MissileShoot>().Target_AI = null;
                    Transform missile = Instantiate(Missile_Object, Missile_End_Position[i].position, Missile_End_Position[i].rotation);
                    missile.gameObject.AddComponent<Rigidbody>();
                    if (missile.GetComponent<Rigidbody>())
                    {
                        missile.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Continuous;
                        missile.GetComponent<Rigidbody>().AddForce(Missile_End_Position[i].forward * Missile_Shoot);                        
                    }                    
                }
            }
    }
    public void Missile_Fire()
    {
        if (nextMissile <= Time.time)
        {
            // Firing at Time.time 5.0 blocks further volleys until 6.3.
            nextMissile = Time.time + 1.3f;
            Fire_Missile();
        }
    }
}
