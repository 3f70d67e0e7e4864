namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The race wheel's slot for the bet, with the player's score and the race's time left.
    /// </summary>
    public class RaceCompetitionBetResponse : BaseServerResponse
    {
        public int WinSlotId;
        public int PlayerScore;
        public long RemainingTimeInSec;
    }
}
