/*
 * A parameterless StrangeIoC signal whose dispatch carries no arguments to its listeners.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Tutorial
{
    public class ClaimEndTutorialRewardSignal : Signal
    {
    }
}
