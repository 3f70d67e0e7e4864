/*
 * Builds the Login_complete event with a success flag and a note on whether a key was supplied.
 */
namespace PirateKings.CloudAnalytics.EventTypes
{
  public class LoginCompleteEvent : AbstractCloudAnalyticsEvent
  {
    public LoginCompleteEvent(bool loginDidSucceed, string secretKey) : base("Login_complete")
    {
      AddProperty("LoginDidSucceed", loginDidSucceed);
      // Only the words "missing" or "present" are recorded, never the key itself.
      AddProperty("SecretKey", string.IsNullOrEmpty(secretKey) ? "missing" : "present");
    }
  }
}
