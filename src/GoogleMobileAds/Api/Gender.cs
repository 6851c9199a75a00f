namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the available genders.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender information is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Gender information is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Gender information is female.
        /// </summary>
        Female = 2
    }
}
