using System;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;

namespace PirateKings.Game.Events
{
    /// <summary>
    /// Tells the powerup screens how a purchase goes: started, then ended paid or not.
    /// </summary>
    public interface IPowerupsEventBus
    {
        event Action<PowerupType> PurchaseStarted;
        event Action<PowerupType, bool> PurchaseEnded;

        void ReportPurchaseStarted(PowerupType type);
        void ReportPurchaseEnded(PowerupType type, bool isPaid);
    }
}
