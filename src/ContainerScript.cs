/*
 * Pickup point for a container. When the "jeck" trigger arrives with nothing loaded, it shows the
 * carried container and the stop object, removes this pickup and plays the forklift's JeckUp
 * state.
 */
using UnityEngine;

public class ContainerScript : MonoBehaviour {

    public GameObject jeckContainer;
    Animator animator;
    public GameObject forkLift;
    bool jeckDown;
    public GameObject stop;

    // Use this for initialization
    void Start()
    {
        animator = forkLift.transform.GetChild(0).GetChild(5).GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "jeck")
        {
            if (!jeckContainer.activeSelf)
            {
                jeckContainer.SetActive(true);
                stop.SetActive(true);
                Destroy(gameObject);
                animator.Play("JeckUp");
            }

        }
        else
        {
        }
    }
}
