/*
 * The two values, MGAP and MGPUF, an analytics mini-game type can take.
 */
namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    public enum AnalyticsMiniGameType
    {
        MGAP,
        MGPUF
    }
}
