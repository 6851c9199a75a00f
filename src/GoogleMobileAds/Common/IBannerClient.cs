namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// The ad client interface for displaying banner ads.
    /// </summary>
    /** @cond INTERNAL */
    internal interface IBannerClient
    {
        /// <summary>
        /// Raised when an ad is loaded into the banner view.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Raised when an ad fails to load into the banner view.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when the ad is displayed full screen.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Raised when a user returns back from the ad's click target.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Raised when the ad click caused the user to leave the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates an adview.
        /// </summary>
        /// <param name="adUnitId">Ad unit.</param>
        /// <param name="adSize">Ad size.</param>
        /// <param name="position">Position to show the ad banner.
        /// </param>
        void CreateBannerView(
            string adUnitId,
            AdSize adSize,
            AdPosition position);

        /// <summary>
        /// Loads an adview.
        /// </summary>
        /// <param name="request">Load Banner request.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows banner view.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides banner view.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys banner view.
        /// </summary>
        void DestroyBannerView();

    }

    /** @endcond */
}
