// Stand-in for the car-controller asset's RCCCarControllerV2 and RCCCarCamera: no physics, no input.
// It keeps the values the scripts set and read; the host sets speed.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    const int totalGears = 6;
    public static RCCCarControllerV2 Instance;
    public bool automaticGear, steeringWheelControl, useAccelerometerForSteer, mobileController, Brake;
    public int currentGear;
    public float handbrakeInput, speed;

    void Awake()
    {
        Instance = this;
    }

    public void GearUp()
    {
        if (currentGear < totalGears - 1) currentGear++;
    }

    public void GearDown()
    {
        if (currentGear > 0) currentGear--;
    }
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance, height;
}
