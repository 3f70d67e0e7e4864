/*
 * Converts a bomb strike data response into client models: every server item becomes an ItemData
 * at the same position, and every server prize becomes a BombStrikePrizeData.
 */
using System.Collections.Generic;
using Web_Service.ServerObjects.Responses;

namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    /// <summary>
    /// One game's map: the items to place and the prizes already won but not yet claimed.
    /// </summary>
    public class BombStrikeMiniGameData
    {
        public BombStrikeMiniGameData(GetBombStrikeDataResponse response)
        {
            // The array is sized from the response, so Items has exactly one entry per server
            // item.
            Items = new ItemData[response.Items.Count];
            for (var i = 0; i < Items.Length; i++)
            {
                Items[i] = new ItemData(response.Items[i]);
            }

            UnclaimedPrizes = new List<BombStrikePrizeData>();
            // A null prize list leaves UnclaimedPrizes empty rather than null, so readers can
            // iterate it without a check.
            if (response.Prizes == null)
            {
                return;
            }

            foreach (var serverData in response.Prizes)
            {
                UnclaimedPrizes.Add(new BombStrikePrizeData(serverData));
            }
        }

        public ItemData[] Items { get; private set; }

        public List<BombStrikePrizeData> UnclaimedPrizes { get; private set; }
    }
}
