/*
 * The listeners receive three arguments in order: a string, a bool and a float.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class ShowTextMessageSignal : Signal<string,bool,float>
    {
    }
}
