using PirateKings.Framework.DataTypes.MiniGames.BombStrike;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One item of the bomb strike map as the server keeps it. A total time of 0 means the item
    /// has no timer.
    /// </summary>
    public class BombStrikeItemServerData
    {
        public string Id;
        public BombStrikeItemType Type;
        public BombStrikeLocationType LocationId;
        public int MaxHp;
        public int CurrentHp;
        public int RemainingTimeInSeconds;
        public int TotalTimeInSeconds;
    }
}
