/*
 * Keeps the active tournament's timer, leaderboard id and score in step with server replies, and
 * asks for earned points to be consumed after transitions, animations, purchases and mini games.
 * Initialize resolves the active competition and hooks the events only when it is a tournament.
 * Dispose unhooks them again. Server responses update only the matching tournament. Every UI and
 * mini-game hook funnels into TryConsumeTournamentPoints, which dispatches
 * ConsumeTournamentPointsSignal when the tournament is running and holds unconsumed points.
 */
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.DataTypes.Tournaments;
using PirateKings.Framework.Signals.MiniGames;
using PirateKings.Framework.Signals.Tournaments;
using PirateKings.Game.Events;
using PirateKings.GUI;
using RSG;
using System;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;
using MideRel.Utils;

namespace PirateKings.Framework.Services
{
	public class TournamentPointsSyncService : ITournamentPointsSyncService, IDisposable
	{
		[Inject]
		public ICompetitionManager CompetitionManager { get; set; }

		[Inject]
		public IMiniGameManager MiniGameManager { get; set; }

		[Inject]
		public TransitionManager TransitionManager { get; set; }

		[Inject]
		public CKMClient CkmClient { get; set; }

		[Inject]
		public ConsumeTournamentPointsSignal ConsumePointsSignal { get; set; }

		[Inject]
		public IPirateKingsAnimationsEventBus AnimationEvents { get; set; }

		[Inject]
		public IMainMenuInteractionInterface MainMenu { get; set; }

		[Inject]
		public EndMiniGameBombStrikeSignal EndMiniGameBombStrikeSignal { get; set; }

		[Inject]
		public EndMiniGamePickUntilFailSignal EndMiniGamePickUntilFailSignal { get; set; }

		[Inject]
		public EndMiniGameAfterPurchase3ChestsSignal EndMiniGameAfterPurchase3ChestsSignal { get; set; }

		[Inject]
		public EndMiniGameAfterPurchasePinataSignal EndMiniGameAfterPurchasePinataSignal { get; set; }

		private bool _questsMenuOpened;

		public TournamentPointsSyncService()
		{
		}

		public void Initialize()
		{
			// No handler is attached until this promise resolves. If the active competition is not
			// a tournament, nothing is hooked at all.
			CompetitionManager
				.GetActiveCompetition()
				.Done((Competition competition) => { SubscribeToEvents(competition); });
		}

		public void Dispose()
		{
			UnsubscribeFromEvents();
		}

		private void SubscribeToEvents(Competition competition)
		{
			if (competition == null || competition.IsTournament == false)
			{
				return;
			}

			// Each handler is removed before it is added, so a repeated Initialize leaves a single
			// registration per event.
			CkmClient.OnServerResponse -= OnServerResponse;
			CkmClient.OnServerResponse += OnServerResponse;

			MainMenu.SideMenuStateChanged -= OnQuestsMenuStateChanged;
			MainMenu.SideMenuStateChanged += OnQuestsMenuStateChanged;

			TransitionManager.OnTransitionEnd -= OnTransitionEnd;
			TransitionManager.OnTransitionEnd += OnTransitionEnd;

			AnimationEvents.GoldenWedgeAnimationEnded -= OnGoldenWedgeAnimationEnded;
			AnimationEvents.GoldenWedgeAnimationEnded += OnGoldenWedgeAnimationEnded;

			AnimationEvents.BuildIslandItemAnimationCompleted -= OnIslandItemBuilt;
			AnimationEvents.BuildIslandItemAnimationCompleted += OnIslandItemBuilt;

			// Unlike UnsubscribeFromEvents, this line reads the GUIManager singleton without a
			// null check, so the singleton must exist when the active competition resolves.
			JellySingletonHolder<GUIManager, GUIManager>.Instance.PurchaseCompletelyHandled -= OnPurchaseCompletelyHandled;
			JellySingletonHolder<GUIManager, GUIManager>.Instance.PurchaseCompletelyHandled += OnPurchaseCompletelyHandled;

			EndMiniGameBombStrikeSignal.RemoveListener(OnBombStrikeMiniGameEnded);
			EndMiniGameBombStrikeSignal.AddListener(OnBombStrikeMiniGameEnded);

			EndMiniGamePickUntilFailSignal.RemoveListener(OnPickUntilFailMiniGameEnded);
            EndMiniGamePickUntilFailSignal.AddListener(OnPickUntilFailMiniGameEnded);

			EndMiniGameAfterPurchase3ChestsSignal.RemoveListener(OnMgap3ChestsMiniGameEnded);
			EndMiniGameAfterPurchase3ChestsSignal.AddListener(OnMgap3ChestsMiniGameEnded);

			EndMiniGameAfterPurchasePinataSignal.RemoveListener(OnPinataMiniGameEnded);
			EndMiniGameAfterPurchasePinataSignal.AddListener(OnPinataMiniGameEnded);
		}

		private void UnsubscribeFromEvents()
		{
			CkmClient.OnServerResponse -= OnServerResponse;

			MainMenu.SideMenuStateChanged -= OnQuestsMenuStateChanged;

			TransitionManager.OnTransitionEnd -= OnTransitionEnd;

			AnimationEvents.GoldenWedgeAnimationEnded -= OnGoldenWedgeAnimationEnded;
			AnimationEvents.BuildIslandItemAnimationCompleted -= OnIslandItemBuilt;

			EndMiniGameBombStrikeSignal.RemoveListener(OnBombStrikeMiniGameEnded);
            EndMiniGamePickUntilFailSignal.RemoveListener(OnPickUntilFailMiniGameEnded);
            EndMiniGameAfterPurchase3ChestsSignal.RemoveListener(OnMgap3ChestsMiniGameEnded);
            EndMiniGameAfterPurchasePinataSignal.RemoveListener(OnPinataMiniGameEnded);

            // The singleton may already be gone when Dispose runs, and in that case the unhook is
            // skipped.
            if (JellySingletonHolder<GUIManager, GUIManager>.Instance != null)
			{
				JellySingletonHolder<GUIManager, GUIManager>.Instance.PurchaseCompletelyHandled -= OnPurchaseCompletelyHandled;
			}
		}

		private void OnServerResponse(BaseServerResponse response)
		{
			// A response is ignored unless a competition exists, the response is valid and the
			// player state carries at least one tournament entry.
			if (!CompetitionManager.HasCompetition)
			{
				return;
			}

			if (!response.IsValid)
			{
				return;
			}

			var hasTournamentsData = response.PlayerState != null &&
			 response.PlayerState.TournamentsData != null &&
			 response.PlayerState.TournamentsData.Length > 0;

			if (!hasTournamentsData)
			{
				return;
			}

			var tournamentUpdates = response.PlayerState.TournamentsData;

			// Only the entry of the active tournament is applied to it. Values are copied to
			// locals before the asynchronous callback.
			foreach (var tournamentData in tournamentUpdates)
			{
				var tournamentId = tournamentData.TournamentId;
				var leaderboardId = tournamentData.LeaderboardId;
				var remainingSeconds = tournamentData.RemaningTimeInSec;
				var score = tournamentData.Score;
				var action = tournamentData.DetailedAction;
				var earnedPoints = tournamentData.EarnedPoints;

				// Each entry starts its own promise chain. Catch logs that entry's tournament id
				// if resolving the active competition fails.
				CompetitionManager.GetActiveCompetition()
					.Catch(e =>
					{
						UpdateTournamentError(tournamentId);
					})
					.Done((Competition competition) =>
					{
						if (competition == null || competition.IsTournament == false || competition.Id != tournamentId)
						{
							return;
						}

						// A negative remaining time leaves the timer as it is. Zero or more resets
						// the competition timer through CompetitionManager.
						if (remainingSeconds >= 0)
						{
							CompetitionManager.SyncTimer(remainingSeconds);
						}

						competition.UpdateLeaderboardId(leaderboardId);
						competition.SetPlayerScore(score);

						// Logging and analytics run only for the entry that matched the active
						// tournament.
						TraceLogGotTournamentPoints(action, earnedPoints);

						AnalyticsManager.UpdateTournamentPointsEarned(action, earnedPoints);
					});
			}
		}

		private void TraceLogGotTournamentPoints(TournamentActionName action, int points)
		{
			// Writes one trace line under the "Main" category. For example, 15 points gives "Got
			// 15 tournament points." followed by the action.
			string logEntry = $"Got {points} tournament points. Action={action}.";
			JellyServiceLocator.TraceLogManager.WriteEntry(logEntry, "Main");
		}

		private void UpdateTournamentError(string tournamentId)
		{
			Debugger.Log("Error has occured. Can't update tournament [" + tournamentId + "]", Debugger.LogLevelType.Error,
				LogEntryCategory.Tournaments);
		}

		private void OnQuestsMenuStateChanged(PirateKings.GUI.MainMenu.MainMenuState mainMenuState)
		{
			// Opening the side menu only arms the flag; consumption waits for the later Closed
			// state. SideMenuOpened followed by Closed consumes once and clears the flag. Closed
			// without a prior open, or any other state, does nothing and leaves the flag as it is.
			if (mainMenuState == PirateKings.GUI.MainMenu.MainMenuState.SideMenuOpened)
			{
				_questsMenuOpened = true;
				return;
			}

			var isClosed = mainMenuState == PirateKings.GUI.MainMenu.MainMenuState.Closed;
			var canConsumePoints = isClosed && _questsMenuOpened;
			if (canConsumePoints == false)
			{
				return;
			}

			_questsMenuOpened = false;

			TryConsumeTournamentPoints();
		}

		private void OnTransitionEnd(TransitionManager.TransitionState transitionState)
		{
			// Only the EndTransition state triggers consumption, and every other transition state
			// is ignored.
			if (transitionState != TransitionManager.TransitionState.EndTransition)
			{
				return;
			}

			TryConsumeTournamentPoints();
		}

		private void OnIslandItemBuilt()
		{
			TryConsumeTournamentPoints();
		}

		private void OnGoldenWedgeAnimationEnded()
		{
			TryConsumeTournamentPoints();
		}

		private void OnBombStrikeMiniGameEnded()
		{
			TryConsumeTournamentPoints();
		}

		private void OnPickUntilFailMiniGameEnded()
		{
			TryConsumeTournamentPoints();
		}

		private void OnPurchaseCompletelyHandled(bool success)
		{
			// Consumption is deferred while a mini game is in progress, and the success flag is
			// not consulted. The 3-chests and pinata end handlers clear the in-progress flag and
			// consume at that point.
			if (MiniGameManager.IsMiniGameInProgress)
			{
				return;
			}

			TryConsumeTournamentPoints();
		}

		private void OnMgap3ChestsMiniGameEnded()
		{
			// Clears the in-progress flag before consuming, so later purchase handling is no
			// longer held back. The pinata handler does the same and ignores isSuccess.
			MiniGameManager.IsMiniGameInProgress = false;
			TryConsumeTournamentPoints();
		}

		private void OnPinataMiniGameEnded(bool isSuccess)
		{
			MiniGameManager.IsMiniGameInProgress = false;
			TryConsumeTournamentPoints();
		}

		private void TryConsumeTournamentPoints()
		{
			// Checked synchronously, so no promise is requested when there is no competition.
			if (!CompetitionManager.HasCompetition)
			{
				return;
			}

			CompetitionManager
				.GetActiveCompetition()
				.Done((Competition competition) =>
				{
					if (competition == null || competition.IsTournament == false)
					{
						return;
					}

					// Dispatch needs all three conditions: a tournament, in neither finished
					// state, that reports unconsumed points. All of them are read after the
					// promise resolves.
					bool tournamentIsFinished =
						competition.State == CompetitionStateType.FinishedAndClaimed ||
						competition.State == CompetitionStateType.FinishedNotClaimed;
					if (tournamentIsFinished)
					{
						return;
					}

					if (competition.HasUnconsumedPoints == false)
					{
						return;
					}

					ConsumePointsSignal.Dispatch();
				});
		}
	}
}
