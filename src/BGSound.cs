/*
 * Holds the game's audio sources in one object that outlives scene loads, and other scripts play
 * or stop them through its methods. Awake keeps the first instance as the static Instance and
 * destroys the whole GameObject of any later copy. EnginePlay and EngineStop switch a flag that
 * lets FixedUpdate tie the engine's pitch to CurentSpeed.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {

    public AudioSource BackGroundSound;
    public AudioSource PlayAreaSound;
    public AudioSource BTSound;
    public AudioSource skid;
    public AudioSource girl;
    public AudioSource man;
    public AudioSource CarImpact1;
    public AudioSource CarImpact2;
    public AudioSource TruckEngine;
    public AudioSource TruckEngineStart;
    public AudioSource PointCollect;
    public AudioSource missle_Sound;
    public AudioSource Expode_Sound;
    public AudioSource Fire_Sound;
    public float CurentSpeed;
    public int MAXSPEED = 270;
    private static BGSound instance = null;
    bool enginePlaying;
    public static BGSound Instance { get {  return instance; } }
    private void Awake()
    {
        // A copy loaded with a later scene removes itself, so the sources of the first instance
        // keep playing.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Nothing in this class writes CurentSpeed, so a caller must supply it. At 135 with
        // MAXSPEED 270 the pitch is 0.5.
        if (enginePlaying)
            TruckEngine.pitch = CurentSpeed / MAXSPEED;

    }

    public void CharacteManON()
    {
        man.Play();
    }
    public void CharacteGirlON()
    {
        girl.Play();
    }
    public void SkidPlay()
    {
        skid.Play();
    }
    public void SkidStop()
    {
        skid.Stop();
    }
    public void bgPlay()
    {
        BackGroundSound.Play();
    }
    public void bgStop()
    {
        BackGroundSound.Stop();
    }

    public void PlayAreaPlay()
    {
        PlayAreaSound.Play();
    }
    public void PlayAreaStop()
    {
        PlayAreaSound.Stop();
    }

    public void EnginePlay()
    {
        TruckEngine.Play();
        enginePlaying = true;
    }

    public void EngineStop()
    {
        TruckEngine.Stop();
        enginePlaying = false;
    }

    public void AccidentPlay()
    {
        // The integer Range excludes its upper bound, so this yields 0 or 1, giving each impact
        // clip an even chance.
        int impact = Random.Range(0,2);
        if(impact == 0)
        CarImpact1.Play();
        else
            CarImpact2.Play();
    }

    public void BTEffect()
    {
        // A "sound2" value of 1 mutes the click; a missing key reads as 0, so the click plays.
        int sound2 = PlayerPrefs.GetInt("sound2");
        if(sound2  != 1)
        BTSound.Play();
    }

    public void Fire_Gun()
    {
        Fire_Sound.Play();
    }

    public void missile_Fire_Sound()
    {
        missle_Sound.Play();
    }

    public void Expode()
    {
        Expode_Sound.Play();
    }
}
