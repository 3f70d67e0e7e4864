/*
 * Each dispatch carries a string followed by a float to every listener.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class ShowConnectionErrorMessageSignal : Signal<string,float>
    {
    }
}
