#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IOS
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad position outside the screen is only available for AdSize.Banner and AdSize.SmartBanner
    /// </summary>
    public enum AdPosition
    {   // !!!!!!!!!! WARNING !!!!!!!!!!!!!!
        // Caution must be taken when changing this enum as it must
        // match the prefix used on the design of the banner ad (ie AdPosition.TOP
        // matches 'top_banner' prefix with underscore.
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }
}
#endif
