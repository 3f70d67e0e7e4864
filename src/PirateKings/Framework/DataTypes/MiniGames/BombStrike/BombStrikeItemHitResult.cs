/*
 * Turns a bomb hit response into the item's remaining health, the remaining time, the bomb balance
 * (capped data built with maxBombsAmount) and the prizes won.
 */
using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;
using Web_Service.ServerObjects.Responses;

namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    public class BombStrikeItemHitResult
    {
        public BombStrikeItemHitResult(BombStrikeHitItemResponse hitItemResponse, int maxBombsAmount)
        {
            Prizes = new List<BombStrikePrizeData>();
            CurrentHp = hitItemResponse.LastUpdatedHealthPoints;
            RemainingTimeSeconds = hitItemResponse.RemainingTimeInSeconds;
            BombsBalance = new BombStrikeBalanceData(hitItemResponse.BombBalance, maxBombsAmount);

            // When the response has no prize list, Prizes stays an empty list, never null.
            if (hitItemResponse.Prizes == null)
            {
                return;
            }

            foreach (var serverData in hitItemResponse.Prizes)
            {
                var prizeData = new BombStrikePrizeData(serverData);
                Prizes.Add(prizeData);
            }
        }

        public int CurrentHp { get; private set; }
        
        public int RemainingTimeSeconds { get; private set; }

        public List<BombStrikePrizeData> Prizes { get; private set; }

        public BombStrikeBalanceData BombsBalance { get; private set; }
    }
}
