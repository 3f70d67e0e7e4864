/*
 * Signal parameter that bundles a tournament id, its gift list and whether the claim runs during
 * login.
 */
using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.Tournaments
{
    public class ClaimTournamentGiftSignalParam
    {
        public string TournamentId { get; set; }
        public List<CompetitionValuableGift> GiftsList { get; set; }

        public bool IsOnLoginFlow { get; set; }
    }
}
