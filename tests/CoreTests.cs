/*
 * Checks core framework services on a running engine: removal of the boot context, screen
 * transitions, input locks, timers, the wheel screen-actions queue and billing. BootContext waits
 * up to five frames for Context.firstContext and casts it to BaseMvcsContext, so most tests use
 * the bootstrapper's context without loading the main scene. Only the transition test boots into
 * the main scene.
 */
using System.Collections.Generic;
using MideRel.Billing.Interfaces;
using MideRel.Billing.Misc;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Signals.ScreenActions;
using PirateKings.Framework;
using PirateKings.Framework.Services;
using PirateKings.Framework.Services.Timers;
using PirateKings.Input;
using strange.extensions.context.impl;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class CoreTests : GameTestBase
    {
        private static BaseMvcsContext BootContext
        {
            get
            {
                Engine.RunUntil(() => Context.firstContext != null, 5);
                return (BaseMvcsContext)Context.firstContext;
            }
        }

        [Fact]
        public void RemovingTheBootContextDisposesWhatItListed()
        {
            var backButton = BootContext.GetInstance<AndroidInputManager>();
            // A handler that returns true makes the back button report the press as handled.
            backButton.OnCloseMenu += () => true;
            Assert.True(backButton.OnBackButtonPressed());

            // Destroying the bootstrapper view's GameObject and stepping one frame removes its
            // context, after which the same manager no longer reports the press as handled.
            UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<BootstrapperContextView>().gameObject);
            Engine.Step();

            Assert.False(backButton.OnBackButtonPressed());
        }

        [Fact]
        public void ATransitionEndsAndRaisesOnTransitionEnd()
        {
            BootIntoMainScene();
            var transitions = TransitionManager.Instance;
            TransitionManager.TransitionState? ended = null;
            bool resolved = false;
            transitions.OnTransitionEnd += state => ended = state;

            // The transition is already under way when TransitionPromised returns. By the time its
            // promise resolves, within 30 frames, OnTransitionEnd has reported MainMenu.
            transitions.TransitionPromised(TransitionManager.TransitionState.MainMenu).Done(() => resolved = true);
            Assert.True(transitions.IsTransitioning);
            Assert.True(Engine.RunUntil(() => resolved, 30));

            Assert.Equal(TransitionManager.TransitionState.MainMenu, ended);
            Assert.Equal(TransitionManager.TransitionState.MainMenu, transitions.CurrentState);
            Assert.False(transitions.IsTransitioning);
        }

        [Fact]
        public void AnInputLockBlocksUntilItIsReleased()
        {
            var input = new LegacyInputManager();
            var first = input.LockInput(new InputLockRequest(InputMode.None, "a", "test"));
            var second = input.LockInput(new InputLockRequest(InputMode.None, "b", "test"));

            // Locks stack: releasing the first leaves the second in force with mode None, and only
            // when none remain does the mode return to All.
            input.UnlockInput(first);
            Assert.Equal(InputMode.None, input.CurrentInputMode);
            input.UnlockInput(second);
            Assert.Equal(InputMode.All, input.CurrentInputMode);
        }

        [Fact]
        public void ATimerTicksAndEndsOnTheEnginesFrames()
        {
            var ticks = new List<ulong>();
            bool done = false;
            // Runs a timer for 1 on the engine's frames and allows up to a million frames for the
            // end callback; at least one tick must have arrived.
            BootContext.GetInstance<ITimersService>().RunTimerObjectFor(1, ticks.Add, () => done = true);

            Assert.True(Engine.RunUntil(() => done, 1000000));
            Assert.NotEmpty(ticks);
        }

        [Fact]
        public void TheScreenActionsQueueRunsActionsInOrderOneAtATime()
        {
            // Bound as a singleton so every resolution of the signal gives one instance, and the
            // listener added below hears the queue's dispatches.
            BootContext.injectionBinder.Bind<TriggerWheelScreenActionsSignal>().ToSingleton();
            var queue = BootContext.GetInstance<IWheelScreenActionsQueue>();
            var run = new List<ScreenActionType>();
            BootContext.GetInstance<TriggerWheelScreenActionsSignal>().AddListener(() => run.Add(queue.DequeueAction()));

            queue.QueueAction(ScreenActionType.ShowNews);
            queue.QueueAction(ScreenActionType.ShowLeaderboard);
            // The second Trigger runs nothing because ShowNews has not been reported done;
            // reporting it dispatches the next queued action.
            queue.Trigger();
            queue.Trigger();
            Assert.Equal(new[] { ScreenActionType.ShowNews }, run);

            queue.ReportActionDone(ScreenActionType.ShowNews);
            Assert.Equal(new[] { ScreenActionType.ShowNews, ScreenActionType.ShowLeaderboard }, run);
        }

        [Fact]
        public void APurchaseOnTheStoreComesBackUnpaid()
        {
            var billing = BootContext.GetInstance<IBillingManager>();
            var states = new List<PurchaseProgressStateType>();
            billing.ProductProgressUpdatedEvent += args => states.Add(args.ProgressState);
            // Uses the platform billing engine from the factory, and two frames after each call
            // let results arrive; the purchase must end canceled and never succeed.
            billing.Initialize(args => { }, new IAPBillingEngineFactory().CreatePlatformBillingEngine());
            billing.UpdateProductList(new List<string> { "spins_pack" }, null);
            Engine.RunFrames(2);

            billing.PurchaseProduct(new PurchaseRequest("spins_pack", null));
            Engine.RunFrames(2);

            Assert.Contains(PurchaseProgressStateType.PurchaseCanceled, states);
            Assert.DoesNotContain(PurchaseProgressStateType.PurchaseSuccess, states);
        }
    }
}
