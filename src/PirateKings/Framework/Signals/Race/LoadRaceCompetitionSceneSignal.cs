/*
 * It dispatches a PopupTrigger followed by a bool; PopupTrigger resolves without any using
 * directive.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Race
{
    public class LoadRaceCompetitionSceneSignal : Signal<PopupTrigger, bool>
    {
    }
}
