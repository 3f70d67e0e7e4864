/*
 * Listeners receive one WinnersWheelUpdateProgressSignalData, which is imported from the
 * Assets.Scripts data types namespace.
 */
using strange.extensions.signal.impl;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;

namespace PirateKings.Framework.Signals.WinnersWheel
{
    public class UpdateWinnersWheelProgressSignal : Signal<WinnersWheelUpdateProgressSignalData>
    {
    }
}
