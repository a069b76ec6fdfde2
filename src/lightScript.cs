using UnityEngine;

public class lightScript : MonoBehaviour
{

    bool Impact;
    public float Sqr;
    // Use this for initialization
    void Start()
    {
        Impact = true;
        gameObject.GetComponent<Light>().intensity = 7;
        // Sqr is the square of the starting intensity with its sign kept, so 7 gives 49.
        Sqr = gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light>().intensity * ((gameObject.GetComponent<Light>().intensity < 0) ? (-1) : (1));
    }

    // Update is called once per frame
    void Update()
    {
        if (Impact == true)
        {
            // The loss is Sqr * 0.36 per second at any frame rate; at 60 fps about 0.29 per frame.
            gameObject.GetComponent<Light>().intensity -= Time.deltaTime * Sqr * 0.36f;
            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                // The whole object is removed once the light has faded out.
                Destroy(gameObject);
            }
        }
    }
}
