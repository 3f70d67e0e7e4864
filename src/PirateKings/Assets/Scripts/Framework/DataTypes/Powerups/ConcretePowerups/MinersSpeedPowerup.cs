/*
 * Miner speed powerup built from server data that supplies its active flag and float multiplier.
 * Activating it runs the base activation first, then asks the completed-islands data manager to
 * recompute the cash rate.
 */
using Assets.Scripts.Web_Service;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups
{
    public class MinersSpeedPowerup : PowerupBase
    {
        public MinersSpeedPowerup(MinersSpeedPowerupServerData data)
            : base(data)
        {
            Type = PowerupType.MinersSpeed;
            IsActive = data.IsActive;
            Multiplier = data.Multiplier;
        }

        public float Multiplier { get; set; }

        public override void Activate(bool notifyGameAboutActivation)
        {
            base.Activate(notifyGameAboutActivation);

            // Update Cash rate
            CompletedIslandsDataManager.UpdateCashRate();
        }
    }
}
