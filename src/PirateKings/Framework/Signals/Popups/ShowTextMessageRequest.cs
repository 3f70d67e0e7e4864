/*
 * Signal type whose listeners receive a string, a bool and a float, in that order.
 */
namespace PirateKings.Framework.Signals.Popups
{
    using strange.extensions.signal.impl;

    public class ShowTextMessageRequest : Signal<string, bool, float>
    {
    }
}
