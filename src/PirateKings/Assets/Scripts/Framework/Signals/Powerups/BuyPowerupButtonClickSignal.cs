/*
 * The signal is paired with the settable data object it dispatches, which holds a powerup type, a
 * GameObject reference and a purchase trigger type.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using strange.extensions.signal.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Signals.Powerups
{
    public class BuyPowerupButtonClickSignal : Signal<BuyPowerupButtonClickSignalData>
    {
        public BuyPowerupButtonClickSignal() { }
    }

    public class BuyPowerupButtonClickSignalData
    {
        public BuyPowerupButtonClickSignalData() { }

        public PowerupType PowerupType { get; set; }
        /// <summary>
        /// This stays null unless the sender assigns it before dispatching.
        /// </summary>
        public GameObject PowerupIcon { get; set; }
        public PurchaseTriggerType PurchaseTriggerType { get; set; }
    }
}
