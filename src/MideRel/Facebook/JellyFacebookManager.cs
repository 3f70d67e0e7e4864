/*
 * Wraps the static Facebook SDK behind IFacebookManager. The state properties read FB directly,
 * and the calls report through optional callbacks.
 */
using System;
using Facebook.Unity;

namespace MideRel.Facebook
{
    public class JellyFacebookManager : IFacebookManager
    {
        public bool IsInitialized
        {
            get { return FB.IsInitialized; }
        }

        public bool IsLoggedIn
        {
            get { return FB.IsLoggedIn; }
        }

        public string UserId
        {
            // Null unless logged in with a current access token; AccessTokenString follows the
            // same rule.
            get { return IsLoggedIn && AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.UserId : null; }
        }

        public string AccessTokenString
        {
            get { return IsLoggedIn && AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.TokenString : null; }
        }

        public void Initialize(string applicationId, Action<bool> callback)
        {
            if (FB.IsInitialized)
            {
                // When the SDK is already initialized, the callback runs at once on the caller's
                // stack.
                callback?.Invoke(true);
                return;
            }

            FB.Init(() =>
            {
                // ActivateApp logs an app activation with Facebook once the SDK is ready. The
                // callback then gets the SDK's own initialized flag, which can be false.
                FB.ActivateApp();
                callback?.Invoke(FB.IsInitialized);
            });
        }

        public void Login(string[] permissions, Action<bool, string> callback)
        {
            FB.LogInWithReadPermissions(permissions, result =>
            {
                // On a cancel the error text is "cancelled". Success needs a login, no error and
                // no cancel, so a cancel reports false together with that text.
                string error = result.Cancelled ? "cancelled" : result.Error;
                callback?.Invoke(FB.IsLoggedIn && string.IsNullOrEmpty(result.Error) && !result.Cancelled, error);
            });
        }

        public void Logout()
        {
            FB.LogOut();
        }
    }
}
