/*
 * Builds the FB_login_complete event with a success flag.
 */
using System;


namespace PirateKings.CloudAnalytics.EventTypes
{
  public class FbLoginCompleteEvent : AbstractCloudAnalyticsEvent
  {
    public FbLoginCompleteEvent(bool fbLoginSucceed, String error) : base("FB_login_complete")
    {
      AddProperty("FbLoginSucceed", fbLoginSucceed);

      // Null or empty error text leaves the Error property out entirely.
      if (!string.IsNullOrEmpty(error))
        AddProperty("Error", error);
    }
  }
}
