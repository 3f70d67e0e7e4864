// Stand-in for the Facebook Unity SDK (Facebook.Unity, not the SDK): initializes, but nobody is ever logged in; login and requests answer cancelled.
using System;
using System.Collections.Generic;
using StandIn.Sdks;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN
    }

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    public class AccessToken
    {
        /// <summary>
        /// Never set here, so it stays null; in the Facebook SDK it holds the user's token after a
        /// successful login.
        /// </summary>
        public static AccessToken CurrentAccessToken { get; private set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public DateTime ExpirationTime { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }

    internal class StandInResult : ILoginResult, IGraphResult, IAppRequestResult
    {
        public string Error
        {
            get { return "Facebook is not available in this build (stand-in)"; }
        }

        public bool Cancelled
        {
            get { return true; }
        }

        public string RawResult
        {
            get { return "{\"cancelled\":true}"; }
        }

        public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object> { { "cancelled", true } };
        public AccessToken AccessToken
        {
            get { return null; }
        }

        public string RequestID
        {
            get { return null; }
        }

        public IEnumerable<string> To { get; } = new string[0];
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        /// <summary>
        /// onHideUnity and authResponse are ignored here, whereas the Facebook SDK calls
        /// onHideUnity when its dialogs pause or resume the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            SdkLog.Call("Facebook", "Init");
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            SdkLog.Call("Facebook", "ActivateApp");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Answer("LogInWithReadPermissions", callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Answer("LogInWithPublishPermissions", callback);
        }

        public static void LogOut()
        {
            SdkLog.Call("Facebook", "LogOut");
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Answer("API " + query, callback);
        }

        public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Answer("AppRequest " + actionType, callback);
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Answer("AppRequest", callback);
        }

        /// <summary>
        /// Every login, Graph API and app request call ends here with no dialog or network request,
        /// where the Facebook SDK would show its dialog or send the request; the callback, if
        /// given, gets a result with Cancelled true, a non-null Error and a null AccessToken.
        /// </summary>
        private static void Answer<T>(string call, FacebookDelegate<T> callback) where T : IResult
        {
            SdkLog.Call("Facebook", call + ": not logged in, answered cancelled");
            callback?.Invoke((T)(IResult)new StandInResult());
        }
    }
}
