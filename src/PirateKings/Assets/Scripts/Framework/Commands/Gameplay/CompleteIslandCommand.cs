/*
 * Runs asynchronously. An invalid server response fails the command without touching any state. A
 * valid response is stored in the shared login response and applied as the wheel's prices and
 * defaults. It is then passed through a promise to the wheel's island adjustment. When the wheel
 * resolves that promise, the popup is created from the signal's prefab and the command is
 * released.
 */
using PirateKings.Assets.Scripts.Framework.Signals.Gameplay.Islands;
using PirateKings.Framework.GameElements;
using PirateKings.Framework.Services;
using RSG;
using strange.extensions.command.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Commands.Gameplay
{
    /// <summary>
    /// The player finished the island: the server moves them to the next one, the wheel takes the
    /// next island's stake tiers, and the next-island popup opens in its container.
    /// </summary>
    public class CompleteIslandCommand : Command
    {
        [Inject] public CompleteIslandSignal CompleteIslandSignal { get; set; }
        [Inject] public CKMClient CkmClient { get; set; }
        [Inject] public IPirateKingsWheel PirateKingsWheel { get; set; }
        [Inject] public IWheelBetsController WheelBetsController { get; set; }

        public override void Execute()
        {
            // Keeps the command alive until the server callback runs; without it the command would
            // be released before the response arrives.
            Retain();
            CkmClient.FinishIsland(OnIslandFinished);
        }

        private void OnIslandFinished(FinishIslandResponse response)
        {
            if (!response.IsValid)
            {
                Fail();
                return;
            }

            // Stored in the shared login response, so code that reads it later sees the new
            // island's bet wheels.
            LoginResponseContainer.LoginResponse.BetWheelsData = response.BetWheelsData;
            WheelBetsController.SetNewWheelPrices(response.BetWheelsData);
            WheelBetsController.ApplyDefaultBetWheelsData();

            // ShowNextIslandPopup runs only when the wheel resolves this promise. The response is
            // passed along so the popup gets the new island.
            var adjusted = new Promise<FinishIslandResponse>();
            adjusted.Done(ShowNextIslandPopup);
            PirateKingsWheel.AdjustToIsland(response.Island, WheelBetsController.CurrentWheelBetMultiplier, false, adjusted, response);
        }

        private void ShowNextIslandPopup(FinishIslandResponse response)
        {
            NextIslandMapPopup popup = Object.Instantiate(CompleteIslandSignal.NextIslandPopupPrefab, CompleteIslandSignal.NextIslandPopupContainer, false);
            popup.Show(response.Island);
            Release();
        }
    }
}
