using UnityEngine;

public class Body : MonoBehaviour {

    public MeshRenderer BodyA;

    // Use this for initialization
    void Start()
    {
        BodyA = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// When this mesh becomes visible it is handed to the selected car's DriveMe Fire component as
    /// its body renderer.
    /// </summary>
    void OnBecameVisible()
    {
        CamHandle.instance.UserCar[PlayerPrefs.GetInt("UserCar")].GetComponent<DriveMe>().Fire.bodyRenderer = BodyA;
    }
}
