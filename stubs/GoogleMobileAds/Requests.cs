// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): starting the SDK, ad requests, banner sizes and places.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Starts the SDK for the game's app id.
    /// </summary>
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Console.WriteLine("[ads] initialized (app " + appId + ")");
        }
    }

    /// <summary>
    /// A request for an ad; the stand-in's requests carry nothing.
    /// </summary>
    public class AdRequest
    {
        private AdRequest()
        {
        }

        /// <summary>
        /// Makes an <see cref="AdRequest"/>.
        /// </summary>
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    /// <summary>
    /// A banner's size.
    /// </summary>
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        private readonly string name;

        private AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// Where on the screen a banner stands.
    /// </summary>
    public enum AdPosition
    {
        Bottom
    }

    /// <summary>
    /// What a custom native ad hands over when it loads; named by the game's IAdLoaderClient.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
