using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Web_Service.ServerObjects.DataObjects;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player's active competition; no id means there is none. Prize is what the player won
    /// once it has finished, and RaceData is set for a race only.
    /// </summary>
    public class GetActiveCompetitionResponse : BaseServerResponse
    {
        public string CompetitionId;
        public CompetitionType Type;
        public CompetitionStateType State;
        public string LeaderboardId;
        public long RemainingTimeInSec;
        public long PlayerScore;
        public string AssetBundleId;
        public int AssetBundleVersion;
        public long ShowTimeBeforeCompetitionEndedInSec;
        public ChallengeRedirectActionType RedirectActionType;
        public ChallengeType ChallengeType;
        public int ChallengeCurrentTierIndex;
        public List<LeaderboardPositionPrize> ChallengeTierPrizes;
        public CompetitionGiftInformation Prize;
        public CompetitionRaceServerData RaceData;
    }
}
