/*
 * Dispatch carries no arguments; a ShareGameEvent is kept as a property on the signal instance
 * instead.
 */
using PirateKings.Framework.DataTypes;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.ShareGame
{
    public class ShareGameSignal : Signal
    {
        public ShareGameSignal()
        {
        }

        public ShareGameEvent ShareGameEvent { get; set; }
    }
}
