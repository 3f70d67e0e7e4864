/*
 * Abstract base for mini-game end analytics records; each subclass fixes its game type and name
 * through the protected constructor.
 */
namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    public abstract class MiniGameEndData
    {
        protected MiniGameEndData(AnalyticsMiniGameType type, AnalyticsMiniGameName name)
        {
            Type = type;
            Name = name;
        }

        public AnalyticsMiniGameType Type { get; private set; }
        public AnalyticsMiniGameName Name { get; private set; }
    }
}
