using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents where the banner ad should be positioned.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner positioned at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Banner positioned at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Banner is positioned at the top-left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Banner is positioned at the top-right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Banner is positioned at the bottom-left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Banner is positioned at the bottom-right of the screen.
        /// </summary>
        BottomRight = 5
    }
}
