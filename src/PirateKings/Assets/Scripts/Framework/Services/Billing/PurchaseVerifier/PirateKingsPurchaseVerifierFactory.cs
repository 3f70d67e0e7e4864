/*
 * Builds purchase verifiers: the public entry point delegates to a private builder, which returns
 * a plain BasePurchaseVerifier with no setup.
 */
namespace PirateKings.Assets.Scripts.Framework.Services.Billing.PurchaseVerifier
{
    public static class PirateKingsPurchaseVerifierFactory
    {
        public static BasePurchaseVerifier CreatePirateKingsVerifier()
        {
            return CreateMobilePurchaseVerifier();
        }

        private static BasePurchaseVerifier CreateMobilePurchaseVerifier()
        {
            return new BasePurchaseVerifier();
        }
    }
}
