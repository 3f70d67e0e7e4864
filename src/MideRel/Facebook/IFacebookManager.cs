using System;

namespace MideRel.Facebook
{
    /// <summary>
    /// The Facebook SDK's session: start-up, sign-in and sign-out.
    /// </summary>
    public interface IFacebookManager
    {
        bool IsInitialized { get; }
        bool IsLoggedIn { get; }
        string UserId { get; }
        string AccessTokenString { get; }

        void Initialize(string applicationId, Action<bool> callback);
        void Login(string[] permissions, Action<bool, string> callback);
        void Logout();
    }
}
