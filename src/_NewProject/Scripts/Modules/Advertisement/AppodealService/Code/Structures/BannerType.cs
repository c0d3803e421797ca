/*
 * Banner placements whose numeric values BannerServiceAppodeal passes to Appodeal as the ad type.
 */
namespace Obvarex.Joy.Modules.Advertisement.AppodealService.Code.Structures
{
    public enum BannerType
    {
        BANNER = 4,
        BANNER_BOTTOM = 8,
        BANNER_TOP = 16,
        BANNER_VIEW = 64
    }
}
