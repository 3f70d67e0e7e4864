/*
 * Race controller surface. It is set up from RaceInitData and exposes the player's balance and the
 * minimum entry score. The balance can be updated either animated or instantly. The campaign's
 * remaining time is synced through a timer that can be reset, paused and continued, and a promise
 * covers the switch from pre-race to race.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames.Race;
using PirateKings.Framework.DataTypes.Race;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Managers.Race
{
	public interface IRaceCompetitionManager
	{
		long PlayerCurrentBalance { get; }
		long MinimumEntryScore { get; }

		void InitializeRace(RaceInitData data);
		void AnimatePlayerCashBalance(long playerBalance);
		void SetPlayerCashBalance(long playerBalance);
		/// <summary>
		/// Remaining time is an unsigned count of seconds, so it cannot be negative.
		/// </summary>
		void SyncCampaignRemainingTime(ulong remainingSeconds);
		void ResetSyncTimer();
		void PauseSyncTimer();
		void ContinueSyncTimer();
		IPromise AnimatePreRaceToRace(List<RacePlayerData> playersData);
	}
}
