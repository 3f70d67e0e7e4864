// Stand-in for the CloudFront event tracker (not the tracker): each call is written to the log, nothing is sent.
using System;
using System.Collections.Generic;
using StandIn.Sdks;

public static class CloudFrontTracking
{
    public enum EngageOptions
    {
        set,
        set_once,
        add,
        append,
        union
    }

    public static void SendTransaction(DateTime time, float price)
    {
        SdkLog.Analytics("CloudFront", "transaction " + price + " at " + time.ToString("o"));
    }

    public static void SendEngage(EngageOptions option, IDictionary<string, object> parameters)
    {
        SdkLog.Analytics("CloudFront", "engage " + option + " " + SdkLog.Format(parameters));
    }

    public static void SendEvent(string eventId, IDictionary<string, object> parameters, IDictionary<string, object> superProperties)
    {
        SdkLog.Analytics("CloudFront", "event " + eventId + " " + SdkLog.Format(parameters));
    }
}
