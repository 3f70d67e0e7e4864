/*
 * StrangeIoC signal passing one WinnersWheelPopupsUrlData payload, for the time-up popup.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
    public class ShowWinnersWheelTimeUpSignal : Signal<WinnersWheelPopupsUrlData>
    {
    }
}
