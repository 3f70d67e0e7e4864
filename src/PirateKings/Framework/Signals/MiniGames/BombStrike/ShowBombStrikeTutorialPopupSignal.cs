/*
 * Declares a parameterless signal; dispatching it notifies listeners without any payload.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.MiniGames.BombStrike
{
    public class ShowBombStrikeTutorialPopupSignal : Signal
    {
    }
}
