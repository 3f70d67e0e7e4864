/*
 * Declares a signal that dispatches a single string argument to its registered listeners.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.FriendsConnect
{
    public class OpenFriendsConnectSignal : Signal<string>
    {

    }
}
