using GoogleMobileAds.Api;

namespace NS_AdMobVelvavel
{
    /// <summary>
    /// The full-screen ad: one is requested at once, shown only when it has arrived, and the next
    /// one is requested after each show.
    /// </summary>
    public class AdMobInterstitional
    {
        public static string AdUnitId = "interstitial";

        /// <summary>
        /// True when the last request came back without an ad.
        /// </summary>
        public static bool FailedToLoad = false;

        private static AdMobInterstitional instance;

        public static AdMobInterstitional Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AdMobInterstitional();
                }
                return instance;
            }
        }

        public InterstitialAd Interstitial { get; private set; }

        private AdMobInterstitional()
        {
            RequestAd();
        }

        public bool IsLoaded
        {
            get { return Interstitial.IsLoaded(); }
        }

        public void ShowAdIfLoaded()
        {
            if (Interstitial.IsLoaded())
            {
                Interstitial.Show();
                RequestAd();
            }
        }

        private void RequestAd()
        {
            Interstitial = new InterstitialAd(AdUnitId);
            Interstitial.AdLoaded += (sender, args) => FailedToLoad = false;
            Interstitial.AdFailedToLoad += (sender, args) => FailedToLoad = true;
            Interstitial.LoadAd(new AdRequest.Builder().Build());
        }
    }
}
