// Stand-in for the Google Mobile Ads plugin (an ad service): no ad ever loads here. A request reports
// the failure; only a test's own call marks an interstitial loaded.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50);
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class InterstitialAd
    {
        bool loaded;
        public string AdUnitId { get; }
        public bool Shown { get; private set; }
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }

        /// <summary>There is no ad service here: the request always fails.</summary>
        public void LoadAd(AdRequest request)
        {
            AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad service" });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Shown = true;
            AdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>For tests only: as if an ad had arrived.</summary>
        public void MarkLoadedForTest()
        {
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
