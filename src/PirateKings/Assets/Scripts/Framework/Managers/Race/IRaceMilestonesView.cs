/*
 * Milestone display. Its UpdateMilestonesProgress takes both the current and the new score, unlike
 * the manager's single-score update. GetMilestoneIndicatorPosition returns a Vector3 of the same
 * type as the origin position IRaceChestsView takes.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Race;
using RSG;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Managers.Race
{
	public interface IRaceMilestonesView
	{
		IPromise UpdateMilestonesProgress(int currentScore, int newScore);
		void SetupMilestones(List<RaceMilestoneData> milestones, int entryScore, int playerScore);
		void HideAllTooltips();
		Vector3 GetMilestoneIndicatorPosition(int milestoneIndex);
		void SetMilestonesCompleted();
		void OnIndicatorClicked(int indicatorIndex);
		void DisableMilestones();
		IPromise ShowCurrentMilestoneIcon();
	}
}
