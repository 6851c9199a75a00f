namespace GoogleMobileAds.Api
{
    /// <summary>An interface for a default in-app purchase processor.</summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Indicates an in-app purchase has completed.
        /// </summary>
        /// <param name="result">
        /// Represents an in-app purchase.
        /// </param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>Indicates whether an in-app purchase is valid.</summary>
        /// <param name="sku">A virtual uniqueness ID for a purchase.</param>
        /// <returns>true if the in-app purchase is valid; false otherwise.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>Returns the publicKey used for validation of in-app purchases.</summary>
        /// <returns>A string representing the public key used for Android validation.</returns>
        string AndroidPublicKey { get; }
    }
}
