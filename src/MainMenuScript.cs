/*
 * Switches between the menu, level and settings panels and keeps player choices in PlayerPrefs.
 * Start reads the saved Volume, Controls, Gearbox and Quality values, turns on the matching
 * toggles and applies the quality level. The toggle handlers write those keys back when switched
 * on. An interstitial is requested on start, and is shown and then re-requested when the level or
 * settings panel is left and when a level is picked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {

	public GameObject SettingPanel;
	public GameObject LevelPanel;
	public GameObject MainMenuPanel;
	public GameObject loadingPanel;
	public static bool LevelPanelOn;

	public Slider Music;
	public AudioSource MusicMain;

	public Toggle Steering_Toggle;
	public Toggle Tilt_Toggle;
	public Toggle Arrow_Toggle;
	public Toggle Automatic_Toggle;
	public Toggle manual_Toggle;

	public Toggle Fasest_Toogle;
	public Toggle Fast_Toogle;
	public Toggle Good_Toogle;
	public Toggle Beautiful_Toogle;
	public Toggle Fantastic_Toogle;

	// Use this for initialization
	void Start () {

		GoogleMobileAdsScript.Instance.RequestInterstitial ();

		// Volume is stored as 0 to 1 and read with a 0.5 default, so the slider range is fixed to
		// 1 to match.
		Music.maxValue = 1;

		Music.value = PlayerPrefs.GetFloat ("Volume",0.5f);

		// A missing Controls key reads as empty, so Arrows is written as the default before the
		// toggle check below.
		if (PlayerPrefs.GetString ("Controls") == string.Empty) {
		
			PlayerPrefs.SetString ("Controls", "Arrows");

		}

		// Unlike Controls, an empty Gearbox only turns on the Automatic toggle and writes no
		// default.
		if (PlayerPrefs.GetString ("Gearbox") == string.Empty) {
		
			Automatic_Toggle.isOn = true;

		} else {

			if(PlayerPrefs.GetString ("Gearbox") == "Automatic"){
			
				Automatic_Toggle.isOn = true;

			}else if(PlayerPrefs.GetString ("Gearbox") == "Manual"){
			
				manual_Toggle.isOn = true;

			}
		}

		if (PlayerPrefs.GetString ("Controls") == "Arrows"){
		
			Arrow_Toggle.isOn = true;

		}else if(PlayerPrefs.GetString ("Controls") == "Steering"){
		
			Steering_Toggle.isOn = true;

		}else if(PlayerPrefs.GetString ("Controls") == "Tilt"){
			
			Tilt_Toggle.isOn = true;

		}


		// Each saved name maps to a quality index: Fastest 0, Fast 1, Beautiful 4, Fantastic 5.
		// Anything else, including no key, falls back to Good at 3, the same index the Good
		// handler sets.
		if (PlayerPrefs.GetString ("Quality") == "Fastest") {

			Fasest_Toogle.isOn = true;
			QualitySettings.SetQualityLevel (0, true);

		} else if (PlayerPrefs.GetString ("Quality") == "Fast") {

			Fast_Toogle.isOn = true;
			QualitySettings.SetQualityLevel (1, true);

		} else if (PlayerPrefs.GetString ("Quality") == "Beautiful") {

			Beautiful_Toogle.isOn = true;
			QualitySettings.SetQualityLevel (4, true);

		} else if (PlayerPrefs.GetString ("Quality") == "Fantastic") {

			Fantastic_Toogle.isOn = true;
			QualitySettings.SetQualityLevel (5, true);

		} else {

			Good_Toogle.isOn = true;	
			QualitySettings.SetQualityLevel (3, true);

		}

		// LevelPanelOn is static, so a value set before this scene loads opens the level panel
		// straight away.
		if (LevelPanelOn) {
		
			LevelPanel.SetActive(true);

			MainMenuPanel.SetActive (false);

		}

	}

	public void Back(){

		LevelPanel.SetActive (false);
		MainMenuPanel.SetActive (true);

		// Every ad point in this class uses this order: the current interstitial is shown, then
		// the next one is requested.
		GoogleMobileAdsScript.Instance.ShowInterstitial ();

		GoogleMobileAdsScript.Instance.RequestInterstitial ();


	}
	
	// Update is called once per frame
	void Update () {
		// Volume follows the slider every frame but is saved only when the settings panel closes.
		MusicMain.volume = Music.value;
	}

	public void Play(){

		LevelPanel.SetActive (true);
		MainMenuPanel.SetActive (false);

	}

	public void Settings(){

		SettingPanel.SetActive (true);
		MainMenuPanel.SetActive (false);

	}

	public void Quit(){

		Application.Quit ();

	}

	public void CloseSettingPanel(){

		SettingPanel.SetActive (false);
		MainMenuPanel.SetActive (true);

		PlayerPrefs.SetFloat ("Volume", MusicMain.volume);

		GoogleMobileAdsScript.Instance.ShowInterstitial ();

		GoogleMobileAdsScript.Instance.RequestInterstitial ();


	}

	/// <summary>
	/// Each toggle handler acts only on true, so the callback for a toggle being switched off
	/// leaves the saved choice unchanged.
	/// </summary>
	public void TiltA(bool value){
		
		if (value) {
			PlayerPrefs.SetString ("Controls", "Tilt");
		} 

	}

	public void Steering(bool value){

		if (value) {
			PlayerPrefs.SetString ("Controls", "Steering");
		} 

	}

	public void Arrows(bool value){

		if (value) {
			PlayerPrefs.SetString ("Controls", "Arrows");
		} 

	}

	public void AutomaticGear(bool value){
	
		if (value) {
			PlayerPrefs.SetString ("Gearbox", "Automatic");
		} 

	}

	public void ManualGear(bool value){

		if (value) {
			PlayerPrefs.SetString ("Gearbox", "Manual");
		} 

	}

	public void fastet(bool value){

		if (value) {
			
			PlayerPrefs.SetString ("Quality", "Fastest");
			QualitySettings.SetQualityLevel (0, true);


		} 

	}

	public void Fast(bool value){

		if (value) {
			
			PlayerPrefs.SetString ("Quality", "Fast");
			QualitySettings.SetQualityLevel (1, true);
		} 

	}

	public void Good(bool value){

		if (value) {
			PlayerPrefs.SetString ("Quality", "Good");
			QualitySettings.SetQualityLevel (3, true);

		} 
	}

	public void Beautiful(bool value){

		if (value) {
			
			PlayerPrefs.SetString ("Quality", "Beautiful");
			QualitySettings.SetQualityLevel (4, true);
		} 

	}

	public void Fantastic(bool value){

		if (value) {
			
			PlayerPrefs.SetString ("Quality", "Fantastic");
			QualitySettings.SetQualityLevel (5, true);
		} 

	}

	/// <summary>
	/// Saves the chosen level under Level, which OnLoadOffLoad reads in Start, then swaps to the
	/// loading panel before the ad.
	/// </summary>
	public void StartLevelNo(int n){
		
		PlayerPrefs.SetInt ("Level", n);
		LevelPanel.SetActive (false);
		loadingPanel.SetActive (true);

		GoogleMobileAdsScript.Instance.ShowInterstitial ();

		GoogleMobileAdsScript.Instance.RequestInterstitial ();

	}

}
