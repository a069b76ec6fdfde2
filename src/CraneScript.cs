/*
 * Public calls play the craneUp or craneDown state on the animator found at a fixed child path
 * under the crane object.
 */
using UnityEngine;

public class CraneScript : MonoBehaviour {


    Animator animator;
    public GameObject crane;

    // Use this for initialization
    void Start () {
        animator = crane.transform.GetChild(0).GetChild(1).GetComponent<Animator>();

    }

   public void upCrane()
    {
        animator.Play("craneUp");
    }

    public void downCrane()
    {
        animator.Play("craneDown");
    }
}
