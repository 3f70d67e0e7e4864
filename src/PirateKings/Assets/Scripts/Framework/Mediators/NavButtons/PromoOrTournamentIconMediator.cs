/*
 * Chooses between the promotion and the tournament on each click through one flag. ShowPromo sets
 * the flag from the login response at registration and on the CRM signal. A returned tournament
 * clears it and shows the tournament's time left.
 */
using PirateKings.Assets.Scripts.Framework.Views.NavButtons;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.DataTypes.Tournaments;
using PirateKings.Framework.Signals.Competitions;
using PirateKings.Framework.Signals.Tournaments;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.NavButtons
{
    /// <summary>
    /// The icon shows the promotion of the login, and turns to a tournament while one is returned
    /// to the nav bar; the CRM signal turns it back to the promotion. A click on the promotion opens
    /// its popup, a click on the tournament the tournament's popup.
    /// </summary>
    public class PromoOrTournamentIconMediator : Mediator
    {
        [Inject] public PromoOrTournamentIconView View { get; set; }
        [Inject] public ReturnCrmNavButtonSignal ReturnCrmNavButtonSignal { get; set; }
        [Inject] public ReturnCompetitionNavButtonSignal ReturnCompetitionNavButtonSignal { get; set; }
        [Inject] public ShowTournamentPopupSignal ShowTournamentPopupSignal { get; set; }

        /// <summary>
        /// True only while the promotion is shown; false means a click asks for the tournament
        /// popup.
        /// </summary>
        private bool _isShowingPromo;

        public override void OnRegister()
        {
            View.ButtonClicked += OnButtonClicked;
            ReturnCrmNavButtonSignal.AddListener(ShowPromo);
            ReturnCompetitionNavButtonSignal.AddListener(OnCompetitionReturned);
            ShowPromo();
        }

        public override void OnRemove()
        {
            View.ButtonClicked -= OnButtonClicked;
            ReturnCrmNavButtonSignal.RemoveListener(ShowPromo);
            ReturnCompetitionNavButtonSignal.RemoveListener(OnCompetitionReturned);
        }

        private void ShowPromo()
        {
            // The login response is read on every call, so the latest promotional data decides.
            // With none, the icon is hidden and the flag is false.
            _isShowingPromo = LoginResponseContainer.LoginResponse.PromotionalData != null;
            if (_isShowingPromo)
            {
                View.ShowPromo();
            }
            else
            {
                View.Hide();
            }
        }

        private void OnCompetitionReturned(Competition competition)
        {
            // A null or non-tournament competition is ignored, leaving the icon as it was.
            if (competition != null && competition.IsTournament)
            {
                _isShowingPromo = false;
                View.ShowTournament(competition.RemainingTimeInSec);
            }
        }

        private void OnButtonClicked()
        {
            if (_isShowingPromo)
            {
                // The promotional data is read again at click time and sent with the nav-button
                // trigger.
                GUIManager.Instance.SendPromoDataReceivedSignal(LoginResponseContainer.LoginResponse.PromotionalData, PromoPopupTriggerType.NavButton);
            }
            else
            {
                // The tournament popup is requested with the counter-bar trigger.
                ShowTournamentPopupSignal.Dispatch(new ShowTournamentPopupSignalParam { PopupTrigger = PopupTrigger.CounterBar });
            }
        }
    }
}
