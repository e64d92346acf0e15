using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines event arguments that get emitted when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets an error message that provides more details on why the ad failed to load.
        /// </summary>
        public String Message { get; set; }
    }
}
