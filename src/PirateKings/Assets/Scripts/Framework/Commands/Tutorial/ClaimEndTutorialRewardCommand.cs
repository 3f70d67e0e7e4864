using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Tutorial
{
    /// <summary>
    /// Claims the end-of-tutorial reward from the server, which grants it once, and shows the cash
    /// it answers with.
    /// </summary>
    public class ClaimEndTutorialRewardCommand : Command
    {
        [Inject] public CKMClient CkmClient { get; set; }

        public override void Execute()
        {
            Retain();
            CkmClient.ClaimEndTutorialReward(OnRewardClaimed);
        }

        private void OnRewardClaimed(BaseServerResponse response)
        {
            if (response.IsValid)
            {
                GUIManager.Instance.UpdateCash(CkmClient.LatestPlayerImage.Cash, true);
                Release();
            }
            else
            {
                Fail();
            }
        }
    }
}
