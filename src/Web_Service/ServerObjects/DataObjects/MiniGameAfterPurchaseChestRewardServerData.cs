using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One chest's content as the server sends it: a valuable, a spin regeneration powerup or a
    /// spin cap powerup; the others are null.
    /// </summary>
    public class MiniGameAfterPurchaseChestRewardServerData
    {
        public MiniGameAfterPurchaseValuable Valuable;
        public SpinsRegenerationPowerupServerData RegenerationPowerup;
        public SpinCapPowerupServerData EnlargeCapPowerup;
    }
}
