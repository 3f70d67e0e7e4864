// Stand-in for the AppsFlyer attribution SDK (not the SDK): calls are written to the log; no conversion data ever arrives.
using System;
using System.Collections.Generic;
using StandIn.Sdks;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        SdkLog.Analytics("AppsFlyer", "key set");
    }

    public static void setAppID(string appId)
    {
        SdkLog.Analytics("AppsFlyer", "app id " + appId);
    }

    /// <summary>
    /// Ignores its argument, whereas the AppsFlyer SDK turns its debug logging on or off.
    /// </summary>
    public static void setIsDebug(bool isDebug)
    {
    }

    public static void setCustomerUserID(string id)
    {
        SdkLog.Analytics("AppsFlyer", "customer user id " + id);
    }

    public static void init(string key, string callbackObject = null)
    {
        SdkLog.Analytics("AppsFlyer", "init (Android only, nothing started)");
    }

    public static void loadConversionData(string callbackObject)
    {
        SdkLog.Analytics("AppsFlyer", "loadConversionData " + callbackObject + ": no data in the stand-in");
    }

    public static void trackAppLaunch()
    {
        SdkLog.Analytics("AppsFlyer", "app launch");
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        SdkLog.Analytics("AppsFlyer", "event " + eventName + " " + SdkLog.Format(eventValues));
    }

    /// <summary>
    /// Always returns an empty string here, whereas the AppsFlyer SDK returns the device's
    /// AppsFlyer id.
    /// </summary>
    public static string getAppsFlyerId()
    {
        return string.Empty;
    }
}

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    public event Action<string> ConversionDataReceived;
    public event Action<string> ConversionDataFailed;

    public void didReceiveConversionData(string conversionData)
    {
        SdkLog.Analytics("AppsFlyer", "conversion data " + conversionData);
        ConversionDataReceived?.Invoke(conversionData);
    }

    public void didReceiveConversionDataWithError(string error)
    {
        SdkLog.Analytics("AppsFlyer", "conversion data error " + error);
        ConversionDataFailed?.Invoke(error);
    }
}
