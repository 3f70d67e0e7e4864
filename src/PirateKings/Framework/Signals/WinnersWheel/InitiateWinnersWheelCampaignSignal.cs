/*
 * A StrangeIoC signal with no parameters, whose listeners receive nothing when it is dispatched.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.WinnersWheel
{
    public class InitiateWinnersWheelCampaignSignal : Signal
    {
        public InitiateWinnersWheelCampaignSignal()
        {
        }
    }
}
