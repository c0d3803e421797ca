/*
 * Load, show and close outcomes of an ad request; NotImplemented is zero, hence the default.
 */
namespace Obvarex.Modules.AdsCore.Structures
{
    public enum RequestStatus
    {
        NotImplemented,
        LoadSuccess,
        LoadFailed,
        InvalidRequest,
        NoAds,
        Show,
        ShowSuccess,
        ShowClicked,
        Close,
        Expired
    }
}
