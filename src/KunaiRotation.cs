using UnityEngine;

public class KunaiRotation : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;
    public float zSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rotation speeds are in degrees per second, since each axis is scaled by the frame time.
        transform.Rotate(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime);
    }
}
