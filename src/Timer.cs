/*
 * Countdown shown as mm:ss that calls GameOverFunc once when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	public Text CounterText;

	public float seconds;
	public float minutes;
	public bool timeOver;
	bool Once;

	// Use this for initialization
	void Start () {

		CounterText = GetComponent<Text> ();

		Once = true;

	}
	
	// Update is called once per frame
	void Update () {

		if (!timeOver) {
			
			seconds -= Time.deltaTime;

			// At zero a minute is taken and seconds restart at 59. For example, 0 minutes and 0.3
			// s with a 0.5 s frame gives minutes -1, which sets timeOver.
			if (seconds <= 0) {

				minutes--;

				seconds = 59;

			} 

			if (minutes < 0) {

				timeOver = true;

			}

		} else if (timeOver) {

			minutes = 0;

			seconds = 0;

			if (Once) {
				
				GameManagerScript.Instance.GameOverFunc ();

				Once = false;

			}

		}

		CounterText.text = minutes.ToString ("00") + ":" + seconds.ToString ("00");

	}

}
