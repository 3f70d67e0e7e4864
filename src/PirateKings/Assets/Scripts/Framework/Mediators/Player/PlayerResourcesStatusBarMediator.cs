/*
 * Draws the status bar once from the client's latest player image on registration. It then redraws
 * it from each server reply that includes a player state.
 */
using PirateKings.Assets.Scripts.Framework.Views.Player;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Player
{
    /// <summary>
    /// Shows the player's resources as the server last reported them, and again after each reply
    /// that carries them.
    /// </summary>
    public class PlayerResourcesStatusBarMediator : Mediator
    {
        [Inject] public PlayerResourcesStatusBarView View { get; set; }
        [Inject] public CKMClient CkmClient { get; set; }

        public override void OnRegister()
        {
            CkmClient.OnServerResponse += OnServerResponse;
            Show(CkmClient.LatestPlayerImage);
        }

        public override void OnRemove()
        {
            CkmClient.OnServerResponse -= OnServerResponse;
        }

        private void OnServerResponse(BaseServerResponse response)
        {
            // Replies without a player state leave the bar as it is.
            if (response.PlayerState != null)
            {
                Show(response.PlayerState);
            }
        }

        private void Show(PlayerState playerState)
        {
            // Coins come from the slot machine's live count, while cash, spins and shields come
            // from the given state.
            View.InitializeStatusBar(playerState.Cash, playerState.Spins, SlotMachine.Instance.CoinCount, playerState.Shields);
        }
    }
}
