using System.Collections.Generic;
using PirateKings.Framework.DataTypes.PirateQuests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player's quests and the card distribution's time left (0 when none runs).
    /// </summary>
    public class GetPirateQuestsRespose : BaseServerResponse
    {
        public bool CanSkip;
        public ulong PackPrizeTimerInSeconds;
        public List<PirateQuest> Quests;
    }
}
