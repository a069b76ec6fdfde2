using UnityEngine;

public class JeckScript : MonoBehaviour {

    Animator animm;
    public GameObject forkLift;
	// Use this for initialization
	void Start () {
        animm = forkLift.gameObject.transform.GetChild(0).gameObject.transform.GetChild(5).gameObject.GetComponent<Animator>();
        
    }

    public void UpJeck()
    {
        animm.Play("JeckUp");
    }

    public void DownJeck()
    {
        animm.Play("JeckDown");
    }

}
