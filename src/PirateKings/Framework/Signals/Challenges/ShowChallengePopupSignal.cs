/*
 * Declares a StrangeIoC signal that passes a PopupTrigger and a bool to listeners.
 */
namespace PirateKings.Framework.Signals.Challenges
{
    using strange.extensions.signal.impl;

    public class ShowChallengePopupSignal : Signal<PopupTrigger, bool>
    {
    }
}
