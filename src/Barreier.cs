/*
 * Plays the first barrier clip when an object with a car controller enters the trigger. It plays
 * the second clip seven seconds after such an object leaves, and every exit schedules its own
 * delayed call.
 */
using UnityEngine;

public class Barreier : MonoBehaviour {

    public AnimationClip[] barrierAnimation;

    void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<RCCCarControllerV2>())
        {
            GetComponent<Animation>().clip = barrierAnimation[0];
            GetComponent<Animation>().Play();
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.GetComponent<RCCCarControllerV2>())
        {
           Invoke("Delay", 7);
        }
    }

    void Delay()
    {
        GetComponent<Animation>().clip = barrierAnimation[1];
        GetComponent<Animation>().Play();
    }
}
