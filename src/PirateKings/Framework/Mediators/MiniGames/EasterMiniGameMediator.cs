using System.Collections.Generic;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames.PickUntilFail;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames;
using PirateKings.Framework.Views.MiniGames;
using PirateKings.Utils;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators.MiniGames
{
    /// <summary>
    /// Plays a pick-until-fail game on the egg board: each picked egg shows the game's next
    /// result until a fail ends it, then the closed eggs reveal theirs and the end popup shows
    /// the prize. The claim sends the prize to the server; once the popup has hidden, the game
    /// counts as played.
    /// </summary>
    public class EasterMiniGameMediator : Mediator
    {
        private const float END_POPUP_DELAY = 1f;

        private readonly List<int> _cashEggs = new List<int>();
        private bool _isClaiming;

        [Inject]
        public EasterMiniGameView View { get; set; }

        [Inject]
        public MiniGamePickUntilFailData Data { get; set; }

        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public ClaimMiniGamePickUntilFailSignal ClaimMiniGamePickUntilFailSignal { get; set; }

        [Inject]
        public PickUntilFailMiniGamePlayedSignal PickUntilFailMiniGamePlayedSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.EggClicked += OnEggClicked;
            ClaimMiniGamePickUntilFailSignal.AddListener(OnClaim);
            View.ResetEggs();
        }

        public override void OnRemove()
        {
            View.EggClicked -= OnEggClicked;
            ClaimMiniGamePickUntilFailSignal.RemoveListener(OnClaim);
            base.OnRemove();
        }

        private void OnEggClicked(int position)
        {
            if (Data.IsGameOver || View.IsEggPicked(position))
            {
                return;
            }

            MiniGamePickUntilFailClickResultData result = Data.PickNext();
            View.PopEgg(position, result);
            if (!result.IsFail)
            {
                _cashEggs.Add(position);
            }

            if (Data.IsGameOver)
            {
                EndGame();
            }
        }

        private void EndGame()
        {
            View.RevealClosedEggs(Data.GetUnpickedResults());
            CoroutineService.WaitFor(END_POPUP_DELAY)
                .Done(() => MiniGameFxManager.ShowMiniGameEndPopup(CkmClient.LatestPlayerImage.Cash, Data));
        }

        private void OnClaim()
        {
            // The popup's button stays live until it hides, so a second click must not claim twice.
            if (_isClaiming)
            {
                return;
            }

            _isClaiming = true;
            CkmClient.ClaimMiniGamePickUntilFail(Data.WonCash, OnClaimResponse);
        }

        /// <summary>
        /// After a failed claim the popup stays, and its button can claim again.
        /// </summary>
        private void OnClaimResponse(BaseServerResponse response)
        {
            if (ServerResponseHandler.GetResult(response) != ServerResponseResult.Success)
            {
                Debugger.Log("ClaimMiniGamePickUntilFail failed: " + ServerResponseHandler.GetResult(response) + " (" + response.ErrorCode + ")",
                    Debugger.LogLevelType.Error, LogEntryCategory.MiniGamePickUntilFail);
                _isClaiming = false;
                return;
            }

            GUIManager.Instance.UpdateCash(CkmClient.LatestPlayerImage.Cash, true);
            View.PlayFlyingCoins(_cashEggs);
            MiniGameFxManager.PlayMiniGameEndPopupClaimAnimation()
                .Done(OnEndPopupHidden);
        }

        private void OnEndPopupHidden()
        {
            MiniGameFxManager.HideMiniGameEndPopup();
            PickUntilFailMiniGamePlayedSignal.Dispatch();
        }
    }
}
