/*
 * Runs the shared state of the play scene. Start shows crane or jack buttons by saved level,
 * restores volume and gearbox, loads a rewarded video and publishes the static Instance that level
 * scripts call. GameOverFunc and LevelCompleteFunc stop time and show an ad, using Unity Ads when
 * one is ready and otherwise a Google interstitial. A finished rewarded video from either network
 * closes the game over panel, sets the Timer to minutes 1 and seconds 2 and restarts time.
 * Scene-loading buttons set timeScale back to 1, because these panels leave it at 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class GameManagerScript : MonoBehaviour
{

    /// <summary>
    /// These are two pairs of control buttons, and Start shows either only the crane pair or only
    /// the jack pair.
    /// </summary>
    public GameObject jeckUp, jeckDown, CraneUp, CraneDown;
    public GameObject notificationPanel;
    public static GameManagerScript Instance;
    public GameObject GameOver, LevelComplete;
    public GameObject PausePanel, music;
    public AudioSource Music_Source;
    int MusicCounter;
    /// <summary>
    /// Toggle state for Camera(). It starts true, which matches the near setting of distance 7 and
    /// height 4.
    /// </summary>
    bool cameraNear = true;
    public Sprite s1, s2;
    public Button Music_btn;
    int gear;
    public Button gearUp, gearDown;
    public Image gearBox;

    /// <summary>
    /// unlockedLevel is the highest level reached and currentLevel is the one being played; both
    /// are read once in Start.
    /// </summary>
    int unlockedLevel, currentLevel;
    public RCCCarCamera rccCamera;
    bool soundMute;
    /// <summary>
    /// Lets LevelCompleteFunc save progress at most once per scene load.
    /// </summary>
    bool once;
    private RewardBasedVideoAd rewardBasedVideo;
    public string rewardedAdID;
    public Text ResultText;
    bool AdhasShown = false;

    void Awake()
    {
        
    }

    void OnApplicationPause(bool pauseStatus)
    {
    }

    // The shared instance outlives the scene, so its handler is taken off with this manager.
    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }
    // Use this for initialization
    void Start()
    {
        AdhasShown = false;
        // The same shared ad object is used here and in OnDestroy, so the handler attached below
        // is the one that gets removed.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        ResultText.gameObject.SetActive(false);
        RequestRewardBasedVideo();
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Levels 1, 2 and 4 use the crane buttons and levels 3 and 5 use the jack buttons. Any
        // other saved level leaves all four buttons as they were set in the scene.
        int level = PlayerPrefs.GetInt("Level", 1);
        if (level == 1 || level == 2 || level == 4)
        {
            CraneUp.SetActive(true);
            CraneDown.SetActive(true);
            jeckUp.SetActive(false);
            jeckDown.SetActive(false);
        }
        else if (level == 3 || level == 5)
        {
            CraneUp.SetActive(false);
            CraneDown.SetActive(false);
            jeckUp.SetActive(true);
            jeckDown.SetActive(true);
        }

        // Level scripts reach this manager through Instance once this Start has run.
        Instance = this;
        unlockedLevel = PlayerPrefs.GetInt("jeepLevelCompleted", 1);
        currentLevel = PlayerPrefs.GetInt("Level", 1);

        // A saved volume of 0.01 or less counts as muted. With no saved value the default of 0.5
        // applies, so a first run starts unmuted. The music source volume is set only in the
        // unmuted branch.
        if (PlayerPrefs.GetFloat("Volume", 0.5f) <= 0.01f)
        {
            Music_btn.image.sprite = s2;
            AudioListener.volume = 0;
            soundMute = true;
        }
        else
        {
            Music_btn.image.sprite = s1;
            AudioListener.volume = PlayerPrefs.GetFloat("Volume",0.5f);
            music.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume",0.5f);
            soundMute = false;
        }

        // Any gearbox value other than these two strings leaves the car controller and the gear
        // buttons unchanged.
        if (PlayerPrefs.GetString("Gearbox") == "Automatic")
        {
            RCCCarControllerV2.Instance.automaticGear = true;
            gearUp.gameObject.SetActive(false);
            gearDown.gameObject.SetActive(false);
            gearBox.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetString("Gearbox") == "Manual")
        {
            RCCCarControllerV2.Instance.automaticGear = false;
            gearUp.gameObject.SetActive(true);
            gearDown.gameObject.SetActive(true);
            gearBox.gameObject.SetActive(true);
        }
        once = false;
        // An interstitial is requested now, so one may already be loaded by the first pause, game
        // over or level completion.
        GoogleMobileAdsScript.Instance.RequestInterstitial();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the manual layout shows the gear readout; the second child of gearBox holds the
        // text of the controller's current gear.
        if (PlayerPrefs.GetString("Gearbox") == "Manual")
        {
            gearBox.transform.GetChild(1).GetComponent<Text>().text = string.Empty + RCCCarControllerV2.Instance.currentGear;
        }
    }

    public void GameOverFunc()
    {
        // Time stops before the panel shows, so the game freezes behind it. Restart, MainMenu,
        // Next or a reward start time again.
        Time.timeScale = 0;
        GameOver.SetActive(true);
        // The Google interstitial is shown only when no Unity ad is ready. Another interstitial is
        // requested right after it for the next use.
        if (Advertisement.IsReady())
    {
        Advertisement.Show();
    }
         else
          {
         GoogleMobileAdsScript.Instance.ShowInterstitial();
         GoogleMobileAdsScript.Instance.RequestInterstitial();
       }
    }

    public void LevelCompleteFunc()
    {
        Time.timeScale = 0;
        // Progress only moves forward when this level is the highest one reached, and only once
        // per scene; with unlockedLevel = 2 and currentLevel = 2 the saved value becomes 3.
        if (unlockedLevel <= currentLevel && !once)
        {
            PlayerPrefs.SetInt("jeepLevelCompleted", currentLevel += 1);
            once = true;
        }
        // The panel is shown on every call, whether or not progress was saved.
        LevelComplete.SetActive(true);

       
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
         else
          {
         GoogleMobileAdsScript.Instance.ShowInterstitial();
         GoogleMobileAdsScript.Instance.RequestInterstitial();
       }
      
    }

    public void Restart()
    {
        print("Inside Restart");
        Time.timeScale = 1;
        // Reloading the active scene by name creates a new manager whose Start runs again, with
        // once back at false.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void MainMenu()
    {
        Time.timeScale = 1;
        // Tells the main menu whether to open on the level panel: false here and true in Next.
        MainMenuScript.LevelPanelOn = false;
        SceneManager.LoadScene("MainMenu");
    }

    public void Next()
    {
        Time.timeScale = 1;
        MainMenuScript.LevelPanelOn = true;
       SceneManager.LoadScene("MainMenu");
    }

   public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cranegame");
    }

    public void AdShow()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.excavatorgame");
    }

    public void Pause()
    {
        Time.timeScale = 0;
        PausePanel.SetActive(true);
        GoogleMobileAdsScript.Instance.ShowInterstitial();
        GoogleMobileAdsScript.Instance.RequestInterstitial();
    }

    public void Music()
    {
        soundMute = !soundMute;
        // Muting only sets the listener volume to 0. The saved volume is left as it is, so
        // unmuting can restore it.
        if (soundMute)
        {
            Music_btn.image.sprite = s2;
            AudioListener.volume = 0;
        }
       else
        {
            Music_btn.image.sprite = s1;
            // Unmuting after a saved volume of 0.01 or less writes 0.5 back, so sound comes back
            // audible.
            if (PlayerPrefs.GetFloat("Volume", 0.5f) <= 0.01f)
            {
                PlayerPrefs.SetFloat("Volume", 0.5f);
            }
            AudioListener.volume = PlayerPrefs.GetFloat("Volume", 0.5f);
            music.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume", 0.5f);
        }

    }

    public void Camera()
    {
        // Switches between the near view (distance 7, height 4) and the far view (distance 15,
        // height 8). The first press goes to the far view, because cameraNear starts true.
        if (cameraNear)
        {
            rccCamera.distance = 15;
            rccCamera.height = 8;
            cameraNear = false;
        }
        else
        {
            rccCamera.distance = 7;
            rccCamera.height = 4;
            cameraNear = true;
        }
    }

    public void Resume()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
    }

    public void NotificationCloseButton()
    {
        notificationPanel.SetActive(false);
    }

    public void GearUp()
    {
        RCCCarControllerV2.Instance.GearUp();
    }

    public void GearDown()
    {
        RCCCarControllerV2.Instance.GearDown();
    }

    public void RequestRewardBasedVideo()
    {

        // A default request with no targeting; the ad unit comes from rewardedAdID.
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, rewardedAdID);
    }

    public void ShowRewardedVideoAds()
    {
        // A loaded Google rewarded video comes first: its reward arrives through
        // HandleRewardBasedVideoRewarded, and a new video is requested right after Show. Unity's
        // rewardedVideo placement is the fallback, and its result goes to HandleShowResult.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            RequestRewardBasedVideo();
        }
       
        else if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            // When neither network is ready, the message stays up for two seconds until Setoff
            // hides it.
            ResultText.gameObject.SetActive(true);
            ResultText.text = "Sorry,the ad is not available";
            Invoke("Setoff", 2f);
        }

    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view gives the reward; a skipped or failed view changes nothing.
            case ShowResult.Finished:
               
                GiveReward();
                ResultText.gameObject.SetActive(true);
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    void GiveReward()
    {
        ResultText.text = "Great, you have been rewarded with extra time";
        Invoke("Setoff", 2f);
        // Each FindObjectOfType call searches the scene for a Timer; the reward sets it to minutes
        // 1 and seconds 2.
        FindObjectOfType<Timer>().minutes = 1;
        FindObjectOfType<Timer>().seconds = 2;
        GameOver.SetActive(false);
        // Using 0.9999 rather than 0 starts gameplay again at almost normal speed.
        Time.timeScale = 0.9999f;

    }

    /// <summary>
    /// The Google reward event does the same work as a finished Unity view, so both networks give
    /// the same extra time.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        ResultText.gameObject.SetActive(true);
        ResultText.text = "Great, you have been rewarded with extra time";
        Invoke("Setoff", 2f);
        FindObjectOfType<Timer>().minutes = 1;
        FindObjectOfType<Timer>().seconds = 2;
        GameOver.SetActive(false);
        Time.timeScale = 0.9999f;
    }

    void Setoff()
    {
        ResultText.gameObject.SetActive(false);
        AdhasShown = false;
    }
}
