/*
 * StrangeIoC signal passing one WinnersWheelPopupsUrlData payload, for the info popup.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
    public class ShowWinnersWheelInfoSignal : Signal<WinnersWheelPopupsUrlData>
    {
    }
}
