/*
 * Bus stop trigger that brakes the car, then either shows luggage at the start or ends the level.
 * Every instance shares the static BusIsOnStop. It is set while the car brakes in a zone, and
 * cleared in Start and when the car leaves the start zone. DisableBrakeFunc only clears
 * EnableBrake; OnTriggerStay releases the brakes on its next call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OnLoadOffLoad : MonoBehaviour {

	public static bool BusIsOnStop;

	public bool EnableBrake;

	public bool StartingPoint;

	public GameObject luggage;

	int levelNo;

	public GameObject P1S;
	public GameObject P1D;

	// Use this for initialization
	void Start () {

		BusIsOnStop = false;

		levelNo = PlayerPrefs.GetInt ("Level");

	}

	void OnTriggerEnter(Collider col){

		if (StartingPoint) {

			if (col.GetComponent<RCCCarControllerV2> ()) {

				RCCCarControllerV2.Instance.handbrakeInput = 1;
				RCCCarControllerV2.Instance.Brake = true;

				BusIsOnStop = true;

				EnableBrake = true;

			}

		} else if (col.GetComponent<RCCCarControllerV2> ()) {

			RCCCarControllerV2.Instance.handbrakeInput = 1;
			RCCCarControllerV2.Instance.Brake = true;

			BusIsOnStop = true;

			EnableBrake = true;

		}

	}

	void OnTriggerStay(Collider col){

		if (StartingPoint) {

			if (col.GetComponent<RCCCarControllerV2> () && EnableBrake) {
				print("Start Point");
				RCCCarControllerV2.Instance.handbrakeInput = 1;
				RCCCarControllerV2.Instance.Brake = true;

				BusIsOnStop = true;

				if (RCCCarControllerV2.Instance.speed < 2) {

					luggage.SetActive (true);

						P1D.SetActive (true);
						Invoke ("DisableBrakeFunc", 0.1f);
						P1S.transform.GetChild (0).gameObject.SetActive (false);


				}

			}else if (!EnableBrake) {

				print("Endpoint");

				RCCCarControllerV2.Instance.handbrakeInput = 0;
				RCCCarControllerV2.Instance.Brake = false;

			}

		} else {

			if (col.GetComponent<RCCCarControllerV2> () && EnableBrake) {

				RCCCarControllerV2.Instance.handbrakeInput = 1;
				RCCCarControllerV2.Instance.Brake = true;

				BusIsOnStop = true;

				if (RCCCarControllerV2.Instance.speed < 2) {

					luggage.SetActive (false);

					// At the end zone, stopping below speed 2 completes the level and sets time
					// scale to zero.
					GameManagerScript.Instance.LevelCompleteFunc ();

					Time.timeScale = 0f;

					Invoke ("DisableBrakeFunc", 0.1f);

				}

			}else if (!EnableBrake) {

				RCCCarControllerV2.Instance.handbrakeInput = 0;

				RCCCarControllerV2.Instance.Brake = false;

			}

		}

	}


	void OnTriggerExit(Collider col){

		if (StartingPoint) {
		
			// P1S's BoxCollider is switched off whenever any collider leaves, before the car check
			// below.
			P1S.GetComponent<BoxCollider> ().enabled = false;

			if (col.GetComponent<RCCCarControllerV2> ()) {

				RCCCarControllerV2.Instance.handbrakeInput = 0;
				RCCCarControllerV2.Instance.Brake = false;

				BusIsOnStop = false;

			}

		}

	}

	void DisableBrakeFunc(){

		EnableBrake = false;

	}

}
