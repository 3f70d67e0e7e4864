/*
 * Announces the start and end of a powerup purchase for a given powerup type, and the end also
 * says whether it was paid. Both events are raised through the SafeInvoke extension rather than
 * invoked directly.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;

namespace PirateKings.Game.Events
{
    public class PowerupsEventBus : IPowerupsEventBus
    {
        public event Action<PowerupType> PurchaseStarted;
        public event Action<PowerupType, bool> PurchaseEnded;

        public void ReportPurchaseStarted(PowerupType type)
        {
            PurchaseStarted.SafeInvoke(type);
        }

        public void ReportPurchaseEnded(PowerupType type, bool isPaid)
        {
            PurchaseEnded.SafeInvoke(type, isPaid);
        }
    }
}
