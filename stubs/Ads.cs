// Stand-ins for the two ad services, AdMob (GoogleMobileAds.Api) and Unity Ads
// (UnityEngine.Advertisements): no ad network here. An ad loads for a non-empty ad unit id and
// Show prints that it showed; Unity Ads is ready only once the host has called Initialize.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        /// <summary>
        /// Loading finishes at once with no network call, whereas AdMob loads in the background and
        /// reports failures through events.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = !string.IsNullOrEmpty(adUnitId);

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("AdMob interstitial shown: " + adUnitId);
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        string adUnitId;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = !string.IsNullOrEmpty(adUnitId);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("AdMob rewarded video shown: " + adUnitId);
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized;

        public static void Initialize(string gameId) => isInitialized = !string.IsNullOrEmpty(gameId);

        public static bool IsReady() => isInitialized;

        /// <summary>
        /// placementId is ignored here: every placement counts as ready once Initialize got a
        /// non-empty id, whereas Unity Ads checks each placement.
        /// </summary>
        public static bool IsReady(string placementId) => isInitialized;

        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Unity ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
