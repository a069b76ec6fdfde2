/*
 * Ends the game when a collider on layer 8 enters this trigger.
 */
using UnityEngine;

public class vehicleScript : MonoBehaviour {

	void OnTriggerEnter (Collider col) {

		if (col.gameObject.layer == 8) {

			GameManagerScript.Instance.GameOverFunc ();

		}
		

	}

}
