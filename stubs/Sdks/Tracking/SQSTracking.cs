// Stand-in for the SQS event tracker (not the tracker): each call is written to the log, nothing is queued or sent.
using System.Collections.Generic;
using StandIn.Sdks;

public static class SQSTracking
{
    private static string _userId;

    public static void Init(string userId)
    {
        _userId = userId;
        SdkLog.Analytics("SQS", "init for user " + userId);
    }

    public static void SendEvent(string eventId, IDictionary<string, object> parameters, IDictionary<string, object> superProperties)
    {
        SdkLog.Analytics("SQS", "event " + eventId + " " + SdkLog.Format(parameters) + " user " + (_userId ?? "(none)"));
    }
}
