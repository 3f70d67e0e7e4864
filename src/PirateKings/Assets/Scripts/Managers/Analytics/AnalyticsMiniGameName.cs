/*
 * Names the mini-games analytics can tag: generic, three chests and pinata.
 */
namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    public enum AnalyticsMiniGameName
    {
        Generic,
        ThreeChests,
        Pinata
    }
}
