namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0, Male = 1, Female = 2
    }
}
