using UnityEngine;

public class JeckScript : MonoBehaviour {

    Animator animm;
    public GameObject forkLift;
	// Use this for initialization
	void Start () {
        animm = forkLift.transform.GetChild(0).GetChild(5).GetComponent<Animator>();
        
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
