// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): rewarded video, interstitial and banner ads that always load and are watched to their end.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// What the rewarded video and the interstitial share: an ad loads at once and never fails;
    /// shown, it is watched to its end, closes and is no longer loaded until it is loaded again.
    /// Showing an ad that is not loaded does nothing.
    /// </summary>
    public abstract class FullScreenAd
    {
        private readonly string kind;
        private string adUnitId;
        private bool loaded;

        protected FullScreenAd(string kind)
        {
            this.kind = kind;
        }

        /// <summary>
        /// Never raised: an ad always loads.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad
        {
            add { }
            remove { }
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("[ads] " + kind + " shown (unit " + adUnitId + ")");
            Watched();
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        protected void Load(string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = true;
        }

        /// <summary>
        /// Runs when the ad has been watched to its end, before it closes.
        /// </summary>
        protected virtual void Watched()
        {
        }
    }

    /// <summary>
    /// The one rewarded video; watching it to its end raises OnAdRewarded, then OnAdClosed.
    /// </summary>
    public class RewardBasedVideoAd : FullScreenAd
    {
        private static RewardBasedVideoAd instance;

        private RewardBasedVideoAd() : base("rewarded video")
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        public event EventHandler<EventArgs> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load(adUnitId);
        }

        protected override void Watched()
        {
            if (OnAdRewarded != null)
            {
                OnAdRewarded(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A full-screen ad for one ad unit; shown, it raises OnAdClosed.
    /// </summary>
    public class InterstitialAd : FullScreenAd
    {
        private readonly string adUnitId;

        public InterstitialAd(string adUnitId) : base("interstitial")
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(adUnitId);
        }

        /// <summary>
        /// Frees the ad; the stand-in holds nothing to free.
        /// </summary>
        public void Destroy()
        {
        }
    }

    /// <summary>
    /// A banner: it shows once loaded and is gone once destroyed.
    /// </summary>
    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdSize size;
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[ads] banner shown (unit " + adUnitId + ", " + size + ", " + position + ")");
        }

        public void Destroy()
        {
            Console.WriteLine("[ads] banner gone (unit " + adUnitId + ")");
        }
    }
}
