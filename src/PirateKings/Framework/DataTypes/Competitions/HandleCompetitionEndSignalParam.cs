/*
 * Two settable flags passed along when a competition's end is handled.
 */
namespace PirateKings.Framework.DataTypes.Competitions
{
    public class HandleCompetitionEndSignalParam
    {
        public HandleCompetitionEndSignalParam()
        {
        }

        public bool HasWonPrizes { get; set; }

        public bool IsOnLoginFlow { get; set; }
    }
}
