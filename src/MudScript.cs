/*
 * When a craneFront-tagged collider enters while craneMud is inactive, this object hides and
 * craneMud appears one second later.
 */
using UnityEngine;

public class MudScript : MonoBehaviour {

	bool craneDown;

	public GameObject craneMud;

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "craneFront") {

			if (!craneMud.activeSelf) {

				Invoke ("Func", 1.0f);

			}

		}

	}

	void Func() {

		gameObject.SetActive(false);
		craneMud.SetActive (true);

	}

}
