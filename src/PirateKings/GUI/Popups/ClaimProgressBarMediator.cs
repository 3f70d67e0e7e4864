/*
 * OnRegister hooks up the transition events, the powerup decorator, the claim button and two
 * refresh sources, cash-rate changes and a once-a-second tick. Both refresh sources feed ShowMine,
 * which redraws amount, rate, capacity and fill from the completed islands data. OnRemove undoes
 * these hooks. A claim sends a server request. On a valid reply it stores the new state and tweens
 * the amount from the old mined cash to the new. For the animation's length it also blocks
 * ShowMine, so the tick cannot overwrite the tween.
 */
using Assets.Scripts.Web_Service;
using PirateKings.Framework.Services;
using strange.extensions.mediation.impl;

namespace PirateKings.GUI.Popups
{
    /// <summary>
    /// The claim bar shows on the wheel screen: it slides up when a transition ends on the wheel
    /// and down when one ends elsewhere. It shows the completed islands' mine as it fills, and its
    /// claim button pays the mined cash in. The faster-miners decorator adds the powerup to it.
    /// </summary>
    public class ClaimProgressBarMediator : Mediator
    {
        [Inject] public ClaimProgressBarView View { get; set; }
        [Inject] public TransitionManager TransitionManager { get; set; }
        [Inject] public ClaimProgressBarPowerupDecorator PowerupDecorator { get; set; }
        [Inject] public CKMClient CkmClient { get; set; }
        [Inject] public ICoroutineService CoroutineService { get; set; }

        /// <summary>
        /// True from a valid claim reply until the claim animation time has passed; while it is
        /// set, ShowMine does nothing.
        /// </summary>
        private bool _isDraining;

        public override void OnRegister()
        {
            View.TurnNonPoweredUpProgressBarOn();
            TransitionManager.OnTransitionEnd += OnTransitionEnd;
            PowerupDecorator.Decorate(View);
            View.ClaimButtonPressed += OnClaimButtonPressed;
            CompletedIslandsDataManager.CashRateUpdated += ShowMine;
            CoroutineService.EachSecond += ShowMine;
            ShowMine();
        }

        public override void OnEnabled()
        {
            // Replays the current transition state, so a re-enabled bar ends up raised or lowered
            // to match the screen it appears on.
            OnTransitionEnd(TransitionManager.CurrentState);
        }

        public override void OnRemove()
        {
            PowerupDecorator.Undecorate();
            View.ClaimButtonPressed -= OnClaimButtonPressed;
            CompletedIslandsDataManager.CashRateUpdated -= ShowMine;
            if (CoroutineService != null)
            {
                CoroutineService.EachSecond -= ShowMine;
            }
            if (TransitionManager != null)
            {
                TransitionManager.OnTransitionEnd -= OnTransitionEnd;
            }
        }

        private void OnTransitionEnd(TransitionManager.TransitionState state)
        {
            if (state == TransitionManager.TransitionState.Wheel)
            {
                View.SlideUp();
            }
            else
            {
                View.SlideDown();
            }
        }

        private void ShowMine()
        {
            if (_isDraining)
            {
                return;
            }

            long minedCash = CompletedIslandsDataManager.MinedCash;
            // Fill is mined cash over capacity, e.g. 2,500 of 10,000 gives 0.25; it is not clamped
            // here, and zero capacity gives 0 instead of dividing by zero.
            float fill = CompletedIslandsDataManager.CashCapacity > 0 ? (float)minedCash / CompletedIslandsDataManager.CashCapacity : 0f;
            // Amounts show as dollars with group separators and no decimals, e.g. $12,345, and the
            // rate adds "/h".
            View.SetCurrentGoldAmount(string.Format("${0:n0}", minedCash));
            View.SetGoldRate(string.Format("${0:n0}/h", CompletedIslandsDataManager.CashRate));
            View.SetGoldCapacity(string.Format("${0:n0}", CompletedIslandsDataManager.CashCapacity));
            View.SetGoldProgressPercentage(fill);
            View.UpdateClaimButtonState(fill);
            ShowClaimButton(minedCash);
        }

        private void ShowClaimButton(long minedCash)
        {
            // The button is enabled whenever any cash is mined, however small the fill.
            if (minedCash > 0)
            {
                View.EnableClaimButton();
            }
            else
            {
                View.DisableClaimButton();
            }
        }

        private void OnClaimButtonPressed()
        {
            // Read before the request, so the tween starts from the amount the player saw on
            // pressing.
            long claimedCash = CompletedIslandsDataManager.MinedCash;
            // The button is locked for the request and unlocked whatever the reply; an invalid
            // reply leaves it usable and changes nothing else.
            View.SetClaimButtonInterractable(false);
            CkmClient.ClaimCompletedIslandsCash(response =>
            {
                View.SetClaimButtonInterractable(true);
                if (!response.IsValid)
                {
                    return;
                }

                CompletedIslandsDataManager.SetData(response.PlayerState);
                _isDraining = true;
                View.GoldAmountTweenWrapper.Play(claimedCash, CompletedIslandsDataManager.MinedCash, View.ClaimAnimationTime);
                View.ShowClaimSuccessAnimation(View.ClaimAnimationTime);
                // The button state is set from the new mined cash right away, because ShowMine is
                // blocked until the animation ends.
                ShowClaimButton(CompletedIslandsDataManager.MinedCash);
                CoroutineService.WaitFor(View.ClaimAnimationTime).Done(() =>
                {
                    // Once the animation time has passed, the block is lifted and ShowMine redraws
                    // from the current data.
                    _isDraining = false;
                    ShowMine();
                });
            });
        }
    }
}
