/*
 * StrangeIoC signal with no payload, for the winners wheel end-of-campaign popup.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
    public class ShowWinnersWheelEndCampaignSignal : Signal
    {
    }
}
