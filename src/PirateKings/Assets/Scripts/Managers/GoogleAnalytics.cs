/*
 * Declares a class with no members, holding no state.
 */
namespace PirateKings.Assets.Scripts.Managers
{
    public class GoogleAnalytics
    {
    }
}
