#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IOS
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the type of native ad to create.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Create a custom template iOS native ad. These do not render any Exchange ads.
        /// </summary>
        CustomTemplate = 0
    }
}
#endif
