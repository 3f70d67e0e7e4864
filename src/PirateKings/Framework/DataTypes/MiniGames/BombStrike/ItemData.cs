using System;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    /// <summary>
    /// One damageable item of the bomb strike map: where it stands, its health and its timer. A
    /// total time of 0 means the item has no timer.
    /// </summary>
    public class ItemData
    {
        public ItemData(BombStrikeItemServerData serverData)
        {
            Id = serverData.Id;
            Type = serverData.Type;
            LocationId = serverData.LocationId;
            MaxHp = serverData.MaxHp;
            CurrentHp = serverData.CurrentHp;
            RemainingTimeSeconds = serverData.RemainingTimeInSeconds;
            TotalTimeSeconds = serverData.TotalTimeInSeconds;
        }

        public string Id { get; private set; }

        public BombStrikeItemType Type { get; private set; }

        public BombStrikeLocationType LocationId { get; private set; }

        public int MaxHp { get; private set; }

        public int CurrentHp { get; private set; }

        public int RemainingTimeSeconds { get; private set; }

        public int TotalTimeSeconds { get; private set; }

        /// <summary>
        /// 1 is a whole item and 0 a destroyed one; 30 of 120 gives 0.25.
        /// </summary>
        public float ItemHealthNormalized
        {
            get { return (float)CurrentHp / MaxHp; }
        }

        public void UpdateCurrentHp(int currentHp)
        {
            CurrentHp = Math.Max(0, currentHp);
        }

        public void UpdateRemainingTime(int remainingSeconds)
        {
            RemainingTimeSeconds = remainingSeconds;
        }

        /// <summary>
        /// The ocean map's items (rafts, ships, sails and canoes, values 100 to 120) sail along
        /// their route and sink; the islands' buildings stay in place.
        /// </summary>
        public bool IsItemMoveable()
        {
            return Type >= BombStrikeItemType.Raft && Type <= BombStrikeItemType.SailTypeB;
        }
    }
}
