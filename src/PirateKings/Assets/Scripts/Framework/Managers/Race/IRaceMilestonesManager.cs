/*
 * Tracks race milestones against the player's score. SetupMilestones takes the milestone list, the
 * entry score and the starting score. UpdateMilestonesProgress moves progress to a new score
 * behind a promise.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Race;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Managers.Race
{
	public interface IRaceMilestonesManager
	{
		List<RaceMilestoneData> MilestoneData { get; }
		int CurrentPlayerScore { get; }

		IPromise UpdateMilestonesProgress(int playerScore);
		void SetupMilestones(List<RaceMilestoneData> milestones, int minEntryScore, int initialPlayerScore);
		void DisableMilestones();
		void HideAllTooltips();
	}
}
