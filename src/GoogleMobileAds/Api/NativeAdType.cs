namespace GoogleMobileAds.Api
{
    /// <summary>
    /// CustomTemplate is the only native ad kind listed.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The type of native ad where its components are defined as string values.
        /// </summary>
        CustomTemplate
    }
}
