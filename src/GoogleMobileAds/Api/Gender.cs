#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IOS
namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// Represents the gender for targeting ad requests.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender was not specified for request.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Male gender for request.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Female gender for request.
        /// </summary>
        Female = 2
    }
}
#endif
