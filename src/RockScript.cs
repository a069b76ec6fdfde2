/*
 * Rock that a crane clears. A craneFront trigger arms craneDown. A later crane-tagged collision
 * removes its collider, and 0.5 s later the rock is counted and child 0 is swapped for child 1.
 */
using UnityEngine;

public class RockScript : MonoBehaviour {

	bool craneDown;


	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "crane" && craneDown) {

			GetComponent<SphereCollider> ().enabled = false;

			Invoke ("DestroyObj", 0.5f);  


		}

	}

	void OnTriggerEnter(Collider col){

		if (col.tag == "craneFront") {

			craneDown = true;

		}

	}

	void DestroyObj(){
		
		PlayerPrefs.SetInt ("RockCount", PlayerPrefs.GetInt ("RockCount") + 1);

		// RockCount is kept in PlayerPrefs, and only an exact 13 completes the level; for example,
		// a stored 12 becomes 13 on this call.
		if (PlayerPrefs.GetInt ("RockCount") == 13) {

			transform.GetChild (0).gameObject.SetActive (false);
			transform.GetChild (1).gameObject.SetActive (true);

			Invoke("LevelComp",2.0f);

		}else{
		
			transform.GetChild (0).gameObject.SetActive (false);
			transform.GetChild (1).gameObject.SetActive (true);

		}


	}

	void LevelComp(){
		GameManagerScript.Instance.LevelCompleteFunc ();
	}

}
