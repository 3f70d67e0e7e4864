/*
 * Keeps one process-wide static last bet id, which is -1 until something assigns it.
 */
namespace PirateKings.Framework.DataTypes.MiniGames.Race
{
    public static class PersistentRaceData
    {
        public static int LastBetId
        {
            get { return _lastBetId; }
            set { _lastBetId = value; }
        }

        private static int _lastBetId = -1;
    }
}
