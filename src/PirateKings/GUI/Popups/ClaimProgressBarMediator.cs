using strange.extensions.mediation.impl;

namespace PirateKings.GUI.Popups
{
    /// <summary>
    /// The claim bar shows on the wheel screen: it slides up when a transition ends on the wheel
    /// and down when one ends elsewhere.
    /// </summary>
    public class ClaimProgressBarMediator : Mediator
    {
        [Inject] public ClaimProgressBarView View { get; set; }
        [Inject] public TransitionManager TransitionManager { get; set; }

        public override void OnRegister()
        {
            View.TurnNonPoweredUpProgressBarOn();
            TransitionManager.OnTransitionEnd += OnTransitionEnd;
        }

        public override void OnRemove()
        {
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
