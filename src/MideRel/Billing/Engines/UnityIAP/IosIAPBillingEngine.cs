/*
 * iOS variant that uses the shared Unity IAP behaviour with no changes.
 */
namespace MideRel.Billing.Engines.UnityIAP
{
    public class IosIAPBillingEngine : UnityIAPBillingEngine
    {
    }
}
