/*
 * Google Play variant that uses the shared Unity IAP behaviour unchanged.
 */
namespace MideRel.Billing.Engines.UnityIAP
{
    public class GoogleIAPBillingEngine : UnityIAPBillingEngine
    {
    }
}
