/*
 * One milestone indicator: it takes a state, target score text and tooltip visibility, and raises
 * IndicatorClicked with an int index of the kind IRaceMilestonesView.OnIndicatorClicked takes.
 */
using PirateKings.Assets.Scripts.Framework.Views.Race;
using System;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Race
{
	public interface IRaceMilestoneIndicatorView
	{
		void SetState(RaceMilestoneIndicatorState state);
		void ShowTooltip();
		void HideTooltip();
		void SetTargetScore(string scoreText);
		event Action<int> IndicatorClicked;
	}
}
