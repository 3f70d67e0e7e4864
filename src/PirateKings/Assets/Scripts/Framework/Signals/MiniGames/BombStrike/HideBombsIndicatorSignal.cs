/*
 * Declares a StrangeIoC signal that passes a single bool to its listeners.
 */
namespace PirateKings.Assets.Scripts.Framework.Signals.MiniGames.BombStrike
{
    using strange.extensions.signal.impl;

    public class HideBombsIndicatorSignal : Signal<bool>
    {
    }
}
