/*
 * Chooses a billing engine from the current deployment platform and returns a new instance on each
 * call.
 */
using MideRel.Billing.Engines;
using MideRel.Billing.Engines.DisabledEngine;
using MideRel.Billing.Engines.Interfaces;
using MideRel.Billing.Engines.UnityIAP;
using MideRel.Utils;

public class IAPBillingEngineFactory : IBillingEngineFactory
{
	public IBillingEngine CreatePlatformBillingEngine()
	{
		switch (TargetPlatformHelper.CurrentDeploymentPlatform)
		{
		case TargetPlatformType.Android:
			return new GoogleIAPBillingEngine();
		case TargetPlatformType.iOS:
			return new IosIAPBillingEngine();
		// Platforms other than Android and iOS get a disabled engine, so a non-null engine is
		// always returned.
		default:
			return new DisabledBillingEngine();
		}
	}
}
