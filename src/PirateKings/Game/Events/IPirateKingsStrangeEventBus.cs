/*
 * An interface with no members, so implementing it requires nothing.
 */
namespace PirateKings.Game.Events
{
    public interface IPirateKingsStrangeEventBus
    {
    }
}
