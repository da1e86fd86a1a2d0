namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position of an AdView on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The top, horizontally centered.
        /// </summary>
        Top = 0,
        /// <summary>
        /// The bottom, horizontally centered.
        /// </summary>
        Bottom = 1,
        /// <summary>
        /// Top left.
        /// </summary>
        TopLeft = 2,
        /// <summary>
        /// Top right.
        /// </summary>
        TopRight = 3,
        /// <summary>
        /// Bottom left.
        /// </summary>
        BottomLeft = 4,
        /// <summary>
        /// Bottom right.
        /// </summary>
        BottomRight = 5
    };
}
