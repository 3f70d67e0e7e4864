/*
 * Draws the race leaderboard from RacePlayerViewData arrays. Its pre-race setup also takes the
 * minimum entry score, and its pre-race update takes only the player's score. Winners are marked
 * by index only.
 */
using PirateKings.Framework.DataTypes.Race;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
	public interface IRaceLeaderboardView
	{
		void SetupPreRace(RacePlayerViewData[] playerViewDatas, int minimumEntryScore);
		void SetupRace(RacePlayerViewData[] playerViewDatas);
		IPromise UpdateRaceProgress(RacePlayerViewData[] playerViewDatas);
		IPromise UpdatePreRaceProgress(int playerScore);
		IPromise AnimatePreRaceToRace(RacePlayerViewData[] playerViewDatas);
		void SetWinner(int winnerIndex);
	}
}
