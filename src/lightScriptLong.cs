using UnityEngine;

public class lightScriptLong : MonoBehaviour
{

    bool Impact;
    public float Sqr;
    // Use this for initialization
    void Start()
    {
        Impact = true;
        gameObject.GetComponent<Light>().intensity = 5;
        // Sqr is the square of the starting intensity with its sign kept, so 5 gives 25.
        Sqr = gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light>().intensity * ((gameObject.GetComponent<Light>().intensity < 0) ? (-1) : (1));
    }

    // Update is called once per frame
    void Update()
    {
        if (Impact == true)
        {
            // Half the factor of lightScript; at 60 fps it loses about 0.075 per frame.
            gameObject.GetComponent<Light>().intensity -= Time.deltaTime * Sqr * 0.18f;
            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
