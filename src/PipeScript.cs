/*
 * Pickup side of the pipe loop. A jeck-tagged trigger arms jeckDown. A later forklift-tagged
 * collision, if jeckPipe is hidden, shows jeckPipe and the three arrows, destroys this pipe and
 * plays JeckUp.
 */
using UnityEngine;

public class PipeScript : MonoBehaviour {

	public GameObject jeckPipe;

	Animator animator;

	public GameObject forkLift;

	bool jeckDown;

	public GameObject[] Arrows;

	// Use this for initialization
	void Start () {

		// The animator is found at child 0, then child 5, of forkLift, so that hierarchy must keep
		// this shape.
		animator = forkLift.transform.GetChild (0).GetChild (5).GetComponent<Animator> ();
	}


	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "forklift" && jeckDown) {

			if(!jeckPipe.activeSelf){

				jeckPipe.SetActive (true);

				Arrows [0].SetActive (true);
				Arrows [1].SetActive (true);
				Arrows [2].SetActive (true);


				Destroy(gameObject);

				animator.Play ("JeckUp");

			}

		}

	}

	void OnTriggerEnter(Collider col){

		if (col.tag == "jeck") {
		
			jeckDown = true;

		}

	}

}
