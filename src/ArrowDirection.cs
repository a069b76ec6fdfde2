/*
 * Keeps this arrow directly over the player's car. Each frame it reads the car camera's current
 * target and copies that car's x and z position and its yaw. The arrow's height and its other two
 * rotation axes keep their starting values.
 */
using UnityEngine;

public class ArrowDirection : MonoBehaviour
{

    public Transform target;
    GameObject MainCam;
    Vector3 arrowPosition, arrowAngles;
    // Use this for initialization
    void Start()
    {
        MainCam = FindObjectOfType<RCCCarCamera>().gameObject;
        arrowPosition = this.transform.position;
        arrowAngles = this.transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        target = MainCam.GetComponent<RCCCarCamera>().playerCar;
        arrowPosition.x = target.position.x;
        arrowPosition.z = target.position.z;
        this.transform.position = arrowPosition;
        arrowAngles.y = target.eulerAngles.y;
        this.transform.eulerAngles = arrowAngles;
    }
}
