/*
 * Failure reasons for a Facebook SDK call: not logged in, cancelled, unsupported, or a general
 * error.
 */
namespace MideRel.Facebook.DataTypes.SdkCallResults
{
    public enum FacebookSdkCallFailReason
    {
        None,
        NotLoggedIn,
        Cancelled,
        NotSupported,
        Error
    }
}
