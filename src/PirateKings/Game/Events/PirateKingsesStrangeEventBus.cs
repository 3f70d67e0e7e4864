/*
 * A class with no members that implements the empty marker interface.
 */
namespace PirateKings.Game.Events
{
    public class PirateKingsesStrangeEventBus : IPirateKingsStrangeEventBus
    {
    }
}
