/*
 * Initializes the billing manager once, retrying failed attempts. Execute returns without
 * retaining when billing is already initialized, so the command ends at once. Otherwise it retains
 * and calls Initialize; the callback releases on success, starts another attempt while retries
 * remain, and fails after that.
 */
using strange.extensions.command.impl;
using MideRel.Billing.Interfaces;
using PirateKings.Assets.Scripts.Utils;

namespace PirateKings.Assets.Scripts.Framework.Commands.Billing
{
    public class InitBillingCommand : Command
    {
        /// <summary>
        /// With 3 retries there are at most 4 attempts. The counter goes 0→1→2→3 on failures, and
        /// on the fourth failure 3 &lt; 3 is false, so the command fails.
        /// </summary>
        const int INIT_RETRIES_COUNT = 3;
        int _currentRetry;

        [Inject]
        public IBillingManager BillingManager { get; set; }

        public InitBillingCommand()
        {
        }

        public override void Execute()
        {
            if(BillingManager.IsBillingInitialized)
            {
                return;
            }

            Retain();
            Initialize();
        }

        void Initialize()
        {
            // Each attempt builds a new factory and a new platform billing engine.
            var billingEngineFactory = new IAPBillingEngineFactory();
            BillingManager.Initialize(initalizeCompleteArgs =>
            {
                if(!initalizeCompleteArgs.IsInitializedSuccessfully)
                {
                    Debugger.Log(initalizeCompleteArgs.InitializationErrorMessage, Debugger.LogLevelType.Error, LogEntryCategory.Billing);
                }

                BillingInitializationCallback(initalizeCompleteArgs);
            }, billingEngineFactory.CreatePlatformBillingEngine());
        }

        void BillingInitializationCallback(MideRel.Billing.BillingEventArgs.InitializationCompleteEventArgs initializationCompleteEventArgs)
        {
            if(initializationCompleteEventArgs.IsInitializedSuccessfully)
            {
                Release();
                return;
            }

            if(!initializationCompleteEventArgs.IsInitializedSuccessfully && _currentRetry < INIT_RETRIES_COUNT)
            {
                _currentRetry++;
                Initialize();
                return;
            }

            Fail();
        }
    }
}
