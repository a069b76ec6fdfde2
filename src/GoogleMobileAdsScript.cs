/*
 * Holds one AdMob interstitial behind a static Instance set in Awake. RequestInterstitial creates
 * and loads a new ad, and ShowInterstitial, valid only after a request, shows it once it is
 * loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsScript : MonoBehaviour
{
    public static GoogleMobileAdsScript Instance;
    public string interstitialAdID;
    private InterstitialAd interstitial;

    void Awake()
    {
        Instance = this;
    }

    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
