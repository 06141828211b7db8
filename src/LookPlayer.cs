using UnityEngine;

public class LookPlayer : MonoBehaviour {
    public Transform Target_Player;
    public bool look = false;
    // Use this for initialization
    void Start() {
        // An unset "UserCar" gives index 0. The stored index must lie within CamHandle's UserCar.
        Target_Player = FindObjectOfType<CamHandle>().UserCar[PlayerPrefs.GetInt("UserCar")].transform;
    }

    // Update is called once per frame
    void Update() {
        if (look == true) {
            this.transform.LookAt(Target_Player);
        }
    }
}
