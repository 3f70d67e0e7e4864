namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player's quests and the card distribution's time left (0 when none runs).
    /// </summary>
    public class GetPirateQuestsRespose : BaseServerResponse
    {
        public bool CanSkip;
        public ulong PackPrizeTimerInSeconds;
    }
}
