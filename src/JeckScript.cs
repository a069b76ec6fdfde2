/*
 * Public calls play JeckUp or JeckDown on the animator found at a fixed child path under the
 * forklift. ContainerScript uses the same path.
 */
using UnityEngine;

public class JeckScript : MonoBehaviour {

    Animator animator;
    public GameObject forkLift;
	// Use this for initialization
	void Start () {
        animator = forkLift.transform.GetChild(0).GetChild(5).GetComponent<Animator>();
        
    }

    public void UpJeck()
    {
        animator.Play("JeckUp");
    }

    public void DownJeck()
    {
        animator.Play("JeckDown");
    }

}
