/*
 * Race leaderboard controller working on RacePlayerData lists, where IRaceLeaderboardView works on
 * RacePlayerViewData arrays. It sets up the pre-race or the race phase, updates progress, and
 * animates the switch between them. It marks a winner either by index or by player id string, and
 * IsPreRace reports the current phase.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames.Race;
using PirateKings.Framework.DataTypes.Race;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
	public interface IRaceLeaderboardManager
	{
		bool IsPreRace { get;}
		List<RacePlayerData> Players { get; }

		void SetupPreRace(RaceLeaderboardData playerData);
		void SetupRace(RaceLeaderboardData playerData);
		IPromise UpdateRaceProgress(List<RacePlayerData> playersData);
		IPromise UpdatePreRaceProgress(int playerScore);
		IPromise AnimatePreRaceToRace(List<RacePlayerData> playersData);
		void SetWinner(int winnerIndex);
		void SetWinnerByID(string playerID);
	}
}
