/*
 * Stop zone that brakes the car and advances the level once the car is nearly still. Entering sets
 * the handbrake and EnableBrake. While EnableBrake holds, OnTriggerStay keeps braking, and below
 * speed 2 it shows or hides luggage and changes P1S, P1D, P2S and P2D. DisableBrakeFunc then
 * clears EnableBrake and releases the brakes 0.1 s later. StartingPoint selects which branch runs.
 */
using UnityEngine;

public class LevelTenScript : MonoBehaviour {

	public bool EnableBrake;

	public bool StartingPoint;

	public GameObject luggage;

	public GameObject P1S;
	public GameObject P1D;
	public GameObject P2S;
	public GameObject P2D;

	public bool levelComplete;

	public bool startpoint1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider col){

		if (StartingPoint) {
		
			if (col.GetComponent<RCCCarControllerV2> ()) {

				RCCCarControllerV2.Instance.handbrakeInput = 1;
				RCCCarControllerV2.Instance.Brake = true;

				EnableBrake = true;

			}

		} else if (col.GetComponent<RCCCarControllerV2> ()) {

			RCCCarControllerV2.Instance.handbrakeInput = 1;
			RCCCarControllerV2.Instance.Brake = true;

			EnableBrake = true;

		}

	}

	void OnTriggerStay(Collider col){

		if (StartingPoint) {
		
			if (col.GetComponent<RCCCarControllerV2> () && EnableBrake) {
				print("Start Point");
				RCCCarControllerV2.Instance.handbrakeInput = 1;
				RCCCarControllerV2.Instance.Brake = true;

				// Several Invoke calls can queue up in the 0.1 s before EnableBrake clears; each
				// one repeats the same release.
				if (RCCCarControllerV2.Instance.speed < 2) {

					luggage.SetActive (true);

					// startpoint1 is only read here: true activates P1D, while false activates P2D
					// and turns P1D off.
					if (startpoint1) {
					
						Invoke ("DisableBrakeFunc", 0.1f);

						P1D.SetActive (true);
						P1S.transform.GetChild (0).gameObject.SetActive (false);

					} else {
					
						Invoke ("DisableBrakeFunc", 0.1f);

						P2D.SetActive (true);
						P1D.SetActive (false);
						P2S.transform.GetChild (0).gameObject.SetActive (false);

					}
				}

			} 

		} else {

			if (col.GetComponent<RCCCarControllerV2> () && EnableBrake) {
				print("EnableBrake");
				RCCCarControllerV2.Instance.handbrakeInput = 1;
				RCCCarControllerV2.Instance.Brake = true;
				if (RCCCarControllerV2.Instance.speed < 2) {

					luggage.SetActive (false);

					// With levelComplete false this stop only moves on to P2S; with it true the
					// stop ends the level and sets time scale to zero.
					if (!levelComplete) {

						Invoke ("DisableBrakeFunc", 0.1f);
						print ("Level Complete . .  .!!");
						P2S.SetActive (true);
						P1S.SetActive (false);
						P1D.transform.GetChild (0).gameObject.SetActive (false);

					} else {
					
						GameManagerScript.Instance.LevelCompleteFunc ();
						Time.timeScale = 0f;
						Invoke ("DisableBrakeFunc", 0.1f);
					}

				} 

			}

		}

	}


	void OnTriggerExit(Collider col){

		// Disabling the BoxCollider means the zone reacts to the car only on its first pass.
		if(col.GetComponent<RCCCarControllerV2>())
			gameObject.GetComponent<BoxCollider> ().enabled = false;

	}

	void DisableBrakeFunc(){

		EnableBrake = false;

		RCCCarControllerV2.Instance.handbrakeInput = 0;
		RCCCarControllerV2.Instance.Brake = false;

	}

}
