/*
 * Builds the result of the three-chest after-purchase mini game, splitting chests into one won
 * reward and a list of missed rewards. One constructor wraps server data directly. The other
 * builds matching server data objects from mock chest settings, filling in fixed powerup values,
 * and then wraps them the same way. Either way, each chest becomes a
 * MiniGameAfterPurchaseChestReward.
 */
using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData;
using PirateKings.Framework.ScriptableObjectTypes;

namespace PirateKings.Framework.DataTypes.MiniGames.AfterPurchase3Chests
{
    public class MiniGameAfterPurchase3ChestsReward
    {
        /// <summary>
        /// PrizeChest and RemainingChestRewards are read without null checks, so the foreach needs
        /// a non-null remaining list. The missed rewards keep the server's order.
        /// </summary>
        public MiniGameAfterPurchase3ChestsReward(Mgap3ChestsRewardServerData serverData)
        {
            RewardWon = new MiniGameAfterPurchaseChestReward(serverData.PrizeChest);
            RewardsMissed = new List<MiniGameAfterPurchaseChestReward>();

            foreach (var missedServer in serverData.RemainingChestRewards)
            {
                RewardsMissed.Add(new MiniGameAfterPurchaseChestReward(missedServer));
            }
        }

        /// <summary>
        /// RewardWon stays null if no mock chest is marked won. If several chests are marked won,
        /// each one overwrites the last, so the last one wins.
        /// </summary>
        public MiniGameAfterPurchase3ChestsReward(MiniGameAfterPurchase3ChestsMockData mockData)
        {
            RewardsMissed = new List<MiniGameAfterPurchaseChestReward>();

            foreach (var chest in mockData.ChestsMockData)
            {
                // A chest whose GiftType matches none of the branches below keeps this empty data,
                // so its GetRewardType later returns None.
                var rewardData = new MiniGameAfterPurchaseChestRewardServerData();
                
                var isValuable = chest.GiftType == MiniGameAfterPurchaseRewardType.Cash ||
                                 chest.GiftType == MiniGameAfterPurchaseRewardType.Spins;
                var isSpinRegenerationPowerup = chest.GiftType == MiniGameAfterPurchaseRewardType.PowerUpSpinRegeneration;
                var isSpinCapPowerup = chest.GiftType == MiniGameAfterPurchaseRewardType.PowerUpSpinCap;

                if (isValuable)
                {
                    rewardData.Valuable = new MiniGameAfterPurchaseValuable()
                    {
                        Amount = chest.GiftAmount,
                        Type = chest.GiftType == MiniGameAfterPurchaseRewardType.Cash ? MgapValuableType.Cash : MgapValuableType.Spins
                    };
                }
                else if (isSpinCapPowerup)
                {
                    // The cap powerup lasts two days, which is 2 × 24 × 3600 = 172800 seconds, and
                    // starts with its full duration remaining.
                    var hourInSeconds = 3600;
                    var dayInSeconds = 24 * hourInSeconds;
                    
                    var increaseSpinCapPowerupServerData = new SpinCapPowerupServerData()
                    {
                        DurationInSeconds = 2 * dayInSeconds,
                        RemainingSeconds = 2 * dayInSeconds,
                        Description = "Increase spin-bar size by 50 spins",
                        PowerupName = "SPINS FUEL",
                        Cap = 100
                    };

                    rewardData.EnlargeCapPowerup = increaseSpinCapPowerupServerData;
                }
                else if (isSpinRegenerationPowerup)
                {
                    // The regeneration powerup lasts one day (86400 seconds) and starts with its
                    // full duration remaining.
                    var hourInSeconds = 3600;
                    var dayInSeconds = 24 * hourInSeconds;

                    var regenSpinsPowerUpServerData = new SpinsRegenerationPowerupServerData()
                    {
                        DurationInSeconds = dayInSeconds,
                        RemainingSeconds = dayInSeconds,
                        Description = "Get more spins per hour",
                        PowerupName = "TIMER HACK",
                        SpinsToAdd = 10
                    };

                    rewardData.RegenerationPowerup = regenSpinsPowerUpServerData;
                }

                if (chest.IsWon)
                {
                    RewardWon = new MiniGameAfterPurchaseChestReward(rewardData);
                }
                else
                {
                    RewardsMissed.Add(new MiniGameAfterPurchaseChestReward(rewardData));
                }
            }
        }

        public MiniGameAfterPurchaseChestReward RewardWon { get; private set; }

        public List<MiniGameAfterPurchaseChestReward> RewardsMissed { get; private set; }
    }
}
