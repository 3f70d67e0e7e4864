/*
 * Keeps the score last shown and, on each update, builds one promise chain. The chain runs the
 * bar's fill animation, then a chest for each milestone crossed, then either the next milestone's
 * icon or the completed state. SetupMilestones must run before updates so the list and starting
 * score are in place.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Views.Race;
using PirateKings.Framework.DataTypes.Race;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Managers.Race
{
    /// <summary>
    /// Follows the player's score along the race's milestones (ordered by score): the bar fills,
    /// then each milestone passed opens its chest in turn, from its indicator.
    /// </summary>
    public class RaceMilestonesManager : IRaceMilestonesManager
    {
        [Inject]
        public IRaceMilestonesView MilestonesView { get; set; }

        [Inject]
        public IRaceChestsView ChestsView { get; set; }

        public List<RaceMilestoneData> MilestoneData { get; private set; } = new List<RaceMilestoneData>();

        public int CurrentPlayerScore { get; private set; }

        public void SetupMilestones(List<RaceMilestoneData> milestones, int minEntryScore, int initialPlayerScore)
        {
            // A null list becomes empty, so later loops and the completion check never see null.
            MilestoneData = milestones ?? new List<RaceMilestoneData>();
            CurrentPlayerScore = initialPlayerScore;
            MilestonesView.SetupMilestones(MilestoneData, minEntryScore, initialPlayerScore);
        }

        public IPromise UpdateMilestonesProgress(int playerScore)
        {
            int previousScore = CurrentPlayerScore;
            CurrentPlayerScore = playerScore;

            IPromise chain = MilestonesView.UpdateMilestonesProgress(previousScore, playerScore);
            for (int i = 0; i < MilestoneData.Count; i++)
            {
                RaceMilestoneData milestone = MilestoneData[i];
                // A per-iteration copy of i. The lambda runs after the loop has finished and would
                // otherwise see the shared loop variable at its final value.
                int milestoneIndex = i;
                // A milestone counts when the score moves past it: above the old score and at or
                // below the new one. For example, with milestones 100, 200 and 300, a score going
                // from 150 to 250 opens only the 200 chest, and a falling score opens none.
                if (milestone.Score > previousScore && milestone.Score <= playerScore)
                {
                    chain = chain.Then(() => ChestsView.ShowMilestoneChest(milestone.Prizes.ToArray(),
                        MilestonesView.GetMilestoneIndicatorPosition(milestoneIndex)));
                }
            }

            return chain.Then(() =>
            {
                // The last entry is taken as the highest milestone, which relies on ascending
                // order. An empty list never counts as completed.
                bool isCompleted = MilestoneData.Count > 0 && playerScore >= MilestoneData[MilestoneData.Count - 1].Score;
                if (!isCompleted)
                {
                    return MilestonesView.ShowCurrentMilestoneIcon();
                }

                MilestonesView.SetMilestonesCompleted();
                return Promise.Resolved();
            });
        }

        public void DisableMilestones()
        {
            MilestonesView.DisableMilestones();
        }

        public void HideAllTooltips()
        {
            MilestonesView.HideAllTooltips();
        }
    }
}
