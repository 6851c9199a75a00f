namespace GoogleMobileAds.Api
{
    /// <summary>An interface for an in-app purchase result.</summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>Gets the product ID associated with the purchase.</summary>
        string ProductId { get; }

        /// <summary>Called when the purchase has finished processing.</summary>
        void FinishPurchase();
    }
}
