/*
 * Reports whether the SDK is initialized. It passes null to the base result and overrides IsValid
 * to always return true, so this result counts as valid whatever the session state is.
 */
namespace MideRel.Facebook.DataTypes.SdkCallResults
{
    public sealed class FacebookSdkInitializedResult : FacebookSdkResult
    {
        public FacebookSdkInitializedResult(bool initialized, bool loggedIn, bool accessTokenExists)
            : base(null)
        {
            IsInitialized = initialized;
            LoggedIn = loggedIn;
            AccessTokenExists = accessTokenExists;
        }

        /// <summary>
        /// The three flags are private, so callers only see their combined value through
        /// HasValidSession.
        /// </summary>
        private bool IsInitialized { get; set; }
        private bool LoggedIn { get; set; }
        private bool AccessTokenExists { get; set; }

        public bool HasValidSession
        {
            // Every flag must be true. For example, initialized and logged in without an access
            // token gives false.
            get { return IsInitialized && LoggedIn && AccessTokenExists; }
        }

        public override bool IsValid
        {
            get { return true; }
        }
    }
}
