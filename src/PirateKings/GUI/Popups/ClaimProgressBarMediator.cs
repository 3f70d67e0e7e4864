using strange.extensions.mediation.impl;

namespace PirateKings.GUI.Popups
{
    /// <summary>
    /// The claim bar shows on the wheel screen: it slides up when a transition ends on the wheel
    /// and down when one ends elsewhere. The faster-miners decorator adds the powerup to it.
    /// </summary>
    public class ClaimProgressBarMediator : Mediator
    {
        [Inject] public ClaimProgressBarView View { get; set; }
        [Inject] public TransitionManager TransitionManager { get; set; }
        [Inject] public ClaimProgressBarPowerupDecorator PowerupDecorator { get; set; }

        public override void OnRegister()
        {
            View.TurnNonPoweredUpProgressBarOn();
            TransitionManager.OnTransitionEnd += OnTransitionEnd;
            PowerupDecorator.Decorate(View);
        }

        public override void OnRemove()
        {
            PowerupDecorator.Undecorate();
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
    }
}
