using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.IncentiveReward
{
    /// <summary>
    /// Shows the free chest's prize, read from the signal: spins are added to the player's spins;
    /// cash, which the server holds, is shown from the player's latest state.
    /// </summary>
    public class UpdateIncetiveRewardCommand : Command
    {
        [Inject] public UpdateIncetiveRewardSignal UpdateIncetiveRewardSignal { get; set; }
        [Inject] public GameManager GameManager { get; set; }
        [Inject] public CKMClient CkmClient { get; set; }

        public override void Execute()
        {
            long amount = UpdateIncetiveRewardSignal.Amount;
            switch (UpdateIncetiveRewardSignal.PrizeType)
            {
                case ChestsTriggerController.ChestPrizeType.Spins:
                    GameManager.Spins += (int)amount;
                    SpinBar.Instance.UpdateSpinsBarVisual(GameManager.Spins, true);
                    break;

                case ChestsTriggerController.ChestPrizeType.Cash:
                    GUIManager.Instance.UpdateCash(CkmClient.LatestPlayerImage.Cash, true);
                    break;
            }
        }
    }
}
