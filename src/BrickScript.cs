/*
 * A brick stays kinematic until a "craneFront" trigger arms it. A later collision with a
 * "crane"-tagged object then frees its body, hides its first child and pushes it forward at the
 * contact point. Touching a layer 10 trigger adds it to the saved brick total three seconds later.
 */
using UnityEngine;

public class BrickScript : MonoBehaviour {

    public float force;
    bool craneDown;

    void OnCollisionEnter(Collision col)
    {
        if ((col.gameObject.tag == "crane")&& (craneDown))
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            ContactPoint contactpoint = col.contacts[0];
            GetComponent<Rigidbody>().AddForceAtPosition((Vector3.forward) * force, contactpoint.point);

        }
        else
        {

        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "craneFront")
        {
            craneDown = true;

        }
        if (col.gameObject.layer == 10)
        {
            Invoke("DestroyObj", 3f);
        }
    }

    void DestroyObj()
    {
        PlayerPrefs.SetInt("BrickCount", PlayerPrefs.GetInt("BrickCount") + 1);
        // At 23 bricks the object is kept for two more seconds, so LevelComp can still run on it
        // before it is destroyed.
        if (PlayerPrefs.GetInt("BrickCount") >= 23)
        {
            Invoke("LevelComp", 2f);
            print("BrickCount If = " + PlayerPrefs.GetInt("BrickCount"));
        }
        else
        {
            Destroy(gameObject);
            print("BrickCount Else = " + PlayerPrefs.GetInt("BrickCount"));
        }

    }

    void LevelComp()
    {
        GameManagerScript.Instance.LevelCompleteFunc();
        Destroy(gameObject);
    }




}
