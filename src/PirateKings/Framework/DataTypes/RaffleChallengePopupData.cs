/*
 * Copies score, remaining seconds and redirect action from a Competition in the constructor and
 * keeps them with the trigger and visual data; unlike the generic challenge popup it has no tier
 * index or prizes, and RemainingSeconds is read-only.
 */
using PirateKings.Framework.DataTypes.Challenges;
using PirateKings.Framework.DataTypes.Competitions;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes
{
    public class RaffleChallengePopupData : PopupData
    {
        public RaffleChallengePopupData(PopupTrigger trigger, Competition competition, ChallengeVisualData visualData)
        {
            Trigger = trigger;
            // competition is dereferenced here and must not be null.
            PlayerScore = competition.CurrentPlayerScore;
            RemainingSeconds = competition.RemainingTimeInSec;
            RedirectActionType = competition.RedirectActionType;
            VisualData = visualData;
        }

        public PopupTrigger Trigger { get; private set; }
        public long PlayerScore { get; private set; }
        public long RemainingSeconds { get; private set; }
        public ChallengeRedirectActionType RedirectActionType { get; private set; }
        public ChallengeVisualData VisualData { get; private set; }
    }
}
