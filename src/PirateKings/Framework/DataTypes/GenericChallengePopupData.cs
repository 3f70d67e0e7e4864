/*
 * Reads remaining time, score, redirect action, current tier index and tier prizes from a
 * Competition once, in the constructor, and keeps them alongside the trigger and visual data.
 */
using PirateKings.Framework.DataTypes.Challenges;
using PirateKings.Framework.DataTypes.Competitions;
using Web_Service.ServerObjects.DataObjects;
using System.Collections.Generic;

namespace PirateKings.Framework.DataTypes
{
    public class GenericChallengePopupData : PopupData
    {
        public GenericChallengePopupData(PopupTrigger trigger, Competition competition, ChallengeVisualData visualData)
        {
            Trigger = trigger;
            // competition is dereferenced for each value read here, so it must not be null.
            RemainingSeconds = competition.RemainingTimeInSec;
            PlayerScore = competition.CurrentPlayerScore;
            RedirectActionType = competition.RedirectActionType;
            CurrentTierIndex = competition.ChallengeCurrentTierIndex;
            ChallengePrizeTiers = competition.ChallengeTierPrizes;
            VisualData = visualData;
        }

        public PopupTrigger Trigger { get; private set; }
        /// <summary>
        /// Unlike the other properties, RemainingSeconds has a public setter, so it can be changed
        /// after construction without rebuilding the object.
        /// </summary>
        public long RemainingSeconds { get; set; }
        public long PlayerScore { get; private set; }
        public ChallengeRedirectActionType RedirectActionType { get; private set; }
        public int CurrentTierIndex { get; private set; }
        public List<LeaderboardPositionPrize> ChallengePrizeTiers { get; private set; }
        public ChallengeVisualData VisualData { get; private set; }
    }
}
