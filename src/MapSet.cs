/*
 * Keeps this object within a fixed range of CAR on the X and Z axes. When the gap on an axis
 * reaches its threshold, the object jumps a fixed step toward the car. This lets a piece of map
 * repeatedly reposition itself around the moving car.
 */
using UnityEngine;

public class MapSet : MonoBehaviour {
    public GameObject CAR;
    float X_Diference = 320;
    float Z_Diference = 350;
    float X_Move = 624;
    float Z_Move = 666;
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {





        // Example: object x 1000, car x 680. The gap of 320 meets X_Diference, so x becomes 376,
        // which is 304 on the other side of the car. Because X_Move is less than twice the
        // threshold, the new gap stays under 320 and the object does not bounce straight back.
        if (this.transform.position.x >= CAR.transform.position.x) {
            float calc = Mathf.Abs(transform.position.x - CAR.transform.position.x);
            if (calc >= X_Diference) {
                this.transform.position = new Vector3(transform.position.x - X_Move, transform.position.y, transform.position.z);
            }
        }

        if (this.transform.position.x < CAR.transform.position.x) {
            float calc = Mathf.Abs(CAR.transform.position.x - transform.position.x);
            if (calc >= X_Diference) {
                this.transform.position = new Vector3(transform.position.x + X_Move, transform.position.y, transform.position.z);
            }
        }

        // Z follows the same rule with a threshold of 350 and a step of 666. For example, a gap of
        // 350 becomes 316 after one jump.
        if (this.transform.position.z >= CAR.transform.position.z) {
            float calc = Mathf.Abs(transform.position.z - CAR.transform.position.z);
            if (calc >= Z_Diference) {
                this.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - Z_Move);
            }
        }

        if (this.transform.position.z < CAR.transform.position.z) {
            float calc = Mathf.Abs(CAR.transform.position.z - transform.position.z);
            if (calc >= Z_Diference) {
                this.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Z_Move);
            }
        }


    }
}
