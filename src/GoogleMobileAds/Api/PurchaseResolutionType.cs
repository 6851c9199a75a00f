namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumeration representing the resolution of an in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>An in-app purchase that failed.</summary>
        Failure,

        /// <summary>An in-app purchase that succeeded.</summary>
        Success,

        /// <summary>An in-app purchase that was cancelled by the user.</summary>
        Cancelled,

        /// <summary>An in-app purchase that fails because the product is invalid.</summary>
        InvalidProduct
    }
}
