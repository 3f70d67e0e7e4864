/*
 * Declares a StrangeIoC signal with no arguments; listeners get only the dispatch itself.
 */
namespace PirateKings.Framework.Signals.Competitions
{
    using strange.extensions.signal.impl;

    public class ReturnCrmNavButtonSignal : Signal
    {
    }
}
