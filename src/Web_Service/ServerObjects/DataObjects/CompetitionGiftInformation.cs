using System.Collections.Generic;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The prize a player won in an ended competition and has not claimed yet.
    /// </summary>
    public class CompetitionGiftInformation
    {
        public CompetitionGiftInformation()
        {
        }

        public List<CompetitionValuableGift> EndedTournamentPrize { get; set; }
    }
}
