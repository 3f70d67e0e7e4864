namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The three chests after a purchase: the one the player won and the two left.
    /// </summary>
    public class Mgap3ChestsRewardServerData
    {
        public MiniGameAfterPurchaseChestRewardServerData PrizeChest;
        public MiniGameAfterPurchaseChestRewardServerData[] RemainingChestRewards;

        public bool IsDataValid()
        {
            return PrizeChest != null && RemainingChestRewards != null && RemainingChestRewards.Length == 2;
        }
    }
}
