using PirateKings.Framework.DataTypes.MiniGames;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// TapAmount taps that each give RewardPerTap of Type.
    /// </summary>
    public class PinataTapServerData
    {
        public MgapValuableType Type;
        public int TapAmount;
        public long RewardPerTap;
    }
}
