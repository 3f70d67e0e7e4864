/*
 * Snapshot for a challenge-end popup: the trigger, player score, visual data, login-flow flag and
 * gift information, all fixed at construction.
 */
using PirateKings.Framework.DataTypes.Challenges;
using Web_Service.ServerObjects.DataObjects;
using UnityEngine;
using MideRel.Extensions;

namespace PirateKings.Framework.DataTypes
{
    public class GenericChallengeEndPopupData : PopupData
    {
        public GenericChallengeEndPopupData(PopupTrigger trigger, long playerScore,
            CompetitionGiftInformation giftInfo, ChallengeVisualData visualData, bool isOnLoginFlow)
        {
            Trigger = trigger;
            PlayerScore = playerScore;
            // Gifts count as unclaimed only when giftInfo is non-null and its EndedTournamentPrize
            // is not null or empty; in every other case GiftInfo becomes a fresh
            // CompetitionGiftInformation, so GiftInfo is never null even when null was passed in.
            HasUnclaimedGifts = giftInfo != null && !giftInfo.EndedTournamentPrize.IsNullOrEmpty();
            if(HasUnclaimedGifts) 
                GiftInfo = giftInfo;
            else
                GiftInfo = new CompetitionGiftInformation();
            VisualData = visualData;
            IsOnLoginFlow = isOnLoginFlow;
        }

        public PopupTrigger Trigger { get; private set; }
        public bool HasUnclaimedGifts { get; private set; }
        public bool IsOnLoginFlow { get; private set; }
        public CompetitionGiftInformation GiftInfo { get; private set; }
        public long PlayerScore { get; private set; }
        public ChallengeVisualData VisualData { get; private set; }
    }
}
