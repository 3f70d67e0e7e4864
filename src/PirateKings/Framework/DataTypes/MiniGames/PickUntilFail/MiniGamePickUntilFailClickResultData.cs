/*
 * Holds the value returned by one pick in the pick-until-fail game and whether that pick ended the
 * game.
 */
namespace PirateKings.Framework.DataTypes.MiniGames.PickUntilFail
{
    public class MiniGamePickUntilFailClickResultData
    {
        public MiniGamePickUntilFailClickResultData(long result, bool isFail)
        {
            Result = result;
            IsFail = isFail;
        }

        public long Result { get; private set; }

        public bool IsFail { get; private set; }
    }
}
