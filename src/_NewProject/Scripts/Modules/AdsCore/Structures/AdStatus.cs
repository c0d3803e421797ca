/*
 * Immutable request outcome with an optional error message; default(AdStatus) reads NotImplemented
 * with no message.
 */
namespace Obvarex.Modules.AdsCore.Structures
{
    public struct AdStatus
    {
        public RequestStatus Status { get; }
        public string ErrorMessage { get; }

        public AdStatus(RequestStatus status, string errorMessage = null)
        {
            Status = status;
            ErrorMessage = errorMessage;
        }
    }
}
