/*
 * Factory that supplies the billing engine for the platform's store as an IBillingEngine.
 */
using MideRel.Billing.Engines.Interfaces;

namespace MideRel.Billing.Engines
{
    public interface IBillingEngineFactory
    {
        IBillingEngine CreatePlatformBillingEngine();
    }
}
