using UnityEngine;

namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// The wheel segments' icons, one for each economy type in the enum's order, and the cash icon
    /// of the cash wheel campaign.
    /// </summary>
    public class WheelSegmentEconomyIcons
    {
        private readonly Sprite[] _economyIcons;

        public WheelSegmentEconomyIcons(Sprite[] economyIcons, Sprite cashWheelCampaignIcon)
        {
            _economyIcons = economyIcons;
            CashWheelCampaignIcon = cashWheelCampaignIcon;
        }

        public Sprite CashWheelCampaignIcon { get; private set; }

        /// <summary>
        /// A type with no icon set gives null.
        /// </summary>
        public Sprite GetIcon(WheelEconomyType economyType)
        {
            int index = (int)economyType;
            return index < _economyIcons.Length ? _economyIcons[index] : null;
        }
    }
}
