namespace GoogleMobileAds.Api
{
    /// <summary>An interface for a custom in-app purchase processor.</summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Implementations process the unfulfilled in-app purchase based on the provided SKU and resolution type.
        /// </summary>
        /// <param name="purchase">A custom in-app purchase result.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// An interface that represents a custom in-app purchase that is to be fulfilled
    /// or resolved.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>Gets the product ID related to the in-app purchase.</summary>
        string ProductId { get; }

        /// <summary>
        /// Resolution for the product is to be captured in this method implementation.
        /// Some purchases cannot be fulfilled, and may require a recording of this state.
        /// </summary>
        /// <param name="resolution">
        /// PurchaseResolutionType enumerators
        /// </param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
