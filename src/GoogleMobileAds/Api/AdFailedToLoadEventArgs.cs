using System;

namespace GoogleMobileAds.Api
{
    // The event arguments passed when an ad fails to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        // Gets the error message from the ad request.
        public string Message { get; set; }
    }
}
