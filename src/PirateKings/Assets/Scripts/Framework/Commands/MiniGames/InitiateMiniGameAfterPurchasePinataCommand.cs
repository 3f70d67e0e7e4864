/*
 * Retains the command while CKMClient fetches the pinata data. A valid response is wrapped as
 * MiniGameAfterPurchasePinataData inside a StartPinataMiniGameRequest, passed to StartMiniGame,
 * and the command is released. An invalid response is logged with its result text and error code,
 * and the command fails.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.Services;
using PirateKings.Utils;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.MiniGames
{
    /// <summary>
    /// Gets the piñata game that came with a purchase from the server and starts it through the
    /// mini-game manager. A failed request starts nothing.
    /// </summary>
    public class InitiateMiniGameAfterPurchasePinataCommand : Command
    {
        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        public override void Execute()
        {
            // Kept alive until OnPinataReceived runs, because the request answers through a
            // callback.
            Retain();
            CkmClient.GetMgapPinata(OnPinataReceived);
        }

        private void OnPinataReceived(MgapGetPinataResponse response)
        {
            if (!response.IsDataValid())
            {
                Debugger.Log("GetMgapPinata failed: " + ServerResponseHandler.GetResult(response) + " (" + response.ErrorCode + ")", Debugger.LogLevelType.Error, LogEntryCategory.MiniGameAfterPurchasePinata);
                Fail();
                return;
            }

            // Release follows StartMiniGame directly; this command does not wait for the game
            // itself to end.
            MiniGameManager.StartMiniGame(new StartPinataMiniGameRequest(new MiniGameAfterPurchasePinataData(response.PinataData)));
            Release();
        }
    }
}
