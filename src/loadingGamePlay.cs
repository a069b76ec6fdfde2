/*
 * Loading bar that fills at loadTime per second, shows one interstitial past 0.6 and loads
 * City_Scene at 0.95.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class loadingGamePlay : MonoBehaviour {

	public Slider loadSlider;

	public float loadTime;
	bool once;
	// Use this for initialization
	void Start () {

		loadSlider.value = 0;
		once = false;
		GoogleMobileAdsScript.Instance.RequestInterstitial ();

	}

	// Update is called once per frame
	void Update () {

		loadSlider.value += Time.deltaTime * loadTime;

		// This check comes first, so a frame that jumps past 0.95 loads the scene without showing
		// the ad.
		if (loadSlider.value >= 0.95f) {
			
			SceneManager.LoadScene ("City_Scene");

		}else if(loadSlider.value >= 0.6f && !once){

			GoogleMobileAdsScript.Instance.ShowInterstitial ();

			GoogleMobileAdsScript.Instance.RequestInterstitial ();

			once = true;
		}

	}

}
