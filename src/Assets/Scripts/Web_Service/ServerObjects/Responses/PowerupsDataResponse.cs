using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData;

namespace Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player's powerups as the server holds them; a powerup the player cannot have is left
    /// out.
    /// </summary>
    public class PowerupsDataResponse : BaseServerResponse
    {
        public CashMultiplierPowerupServerData CashMultiplier;
        public MinersSpeedPowerupServerData MinersSpeed;
        public SpinCapPowerupServerData SpinCap;
        public SpinsRegenerationPowerupServerData SpinRegeneration;
        public DoubleHitPowerupServerData DoubleHit;
    }
}
