/*
 * Tracks whether a mini game or its teaser is running, and starts each mini game type in three
 * steps. The request's data is bound into the cross-context injector, a finish listener is
 * attached to that type's end signal, and the type's start signal is dispatched. End signals clear
 * the running flags. The recovery path adds self-removing listeners that also clear stored login
 * data and trigger the wheel screen actions queue. Loading and unloading map the game type to a
 * scene index.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata;
using PirateKings.Framework.DataTypes.MiniGames.PickUntilFail;
using PirateKings.Framework.Signals.MiniGames;
using PirateKings.Game.Gameplay;
using RSG;
using System;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;

namespace PirateKings.Framework.Services
{
	public class MiniGameManager : IMiniGameManager, IDisposable
    {
		#region Injects
		[Inject] public StartMiniGamePickUntilFailSignal StartPickUntilFailMiniGameSignal { get; set; }
		[Inject] public EndMiniGamePickUntilFailSignal EndMiniGamePickUntilFailSignal { get; set; }

		[Inject] public EndMiniGameAfterPurchase3ChestsSignal EndMiniGameAfterPurchase3ChestsSignal { get; set; }
		[Inject] public EndMiniGameAfterPurchasePinataSignal EndMiniGameAfterPurchasePinataSignal { get; set; }

		[Inject] public StartTeaseMiniGamePickUntilFailSignal StartTeaseMiniGamePickUntilFailSignal { get; set; }
		[Inject] public EndTeaseMiniGamePickUntilFailSignal EndTeaseMiniGamePickUntilFailSignal { get; set; }

		[Inject] public StartMiniGameAfterPurchase3ChestsSignal StartMiniGameAfterPurchase3ChestsSignal { get; set; }
		[Inject] public StartMiniGameAfterPurchasePinataSignal StartMiniGameAfterPurchasePinataSignal { get; set; }

		[Inject] public TransitionToMiniGameBombStrikeSignal TransitionToMiniGameBombStrikeSignal { get; set; }
		[Inject] public EndMiniGameBombStrikeSignal EndMiniGameBombStrikeSignal { get; set; }

		[Inject] public IWheelScreenActionsQueue WheelScreenActionsQueue { get; set; }
		/// <summary>
		/// Not injected: it is set from the constructor argument and used to rebind each game's
		/// data.
		/// </summary>
		private strange.extensions.injector.api.ICrossContextInjectionBinder InjectionBinder { get; set; }

		#endregion

		#region Fields

		public bool IsMiniGameRunning { get; private set; }
		public bool IsMiniGameTeaserRunning { get; private set; }
		/// <summary>
		/// Publicly settable; inside this class it is only cleared, in OnMiniGameFinished.
		/// </summary>
		public bool IsMiniGameInProgress { get; set; }

		#endregion

		#region Construct & Dispose

		[Construct]
		public MiniGameManager(strange.extensions.injector.api.ICrossContextInjectionBinder injectionBinder)
        {
            InjectionBinder = injectionBinder;

			IsMiniGameRunning = false;
			IsMiniGameTeaserRunning = false;
        }

		/// <summary>
		/// Detaches the finish listeners for pick-until-fail, bomb strike and the teaser.
		/// </summary>
		public void Dispose()
		{
			EndMiniGamePickUntilFailSignal.RemoveListener(OnMiniGameFinished);
			EndMiniGameBombStrikeSignal.RemoveListener(OnMiniGameFinished);
			EndTeaseMiniGamePickUntilFailSignal.RemoveListener(OnTeaserFinished);
		}

		#endregion

		private void OnMiniGameFinished()
		{
			IsMiniGameRunning = false;
			IsMiniGameInProgress = false;
		}

		private void OnTeaserFinished()
		{
			IsMiniGameTeaserRunning = false;
		}

		#region Mini Game Teaser

		public void PlayMiniGameTeaser(MiniGameNameType miniGameType)
		{
			// Only PickUntilFail has a teaser; any other type returns without touching
			// IsMiniGameTeaserRunning.
			if (miniGameType != MiniGameNameType.PickUntilFail)
				return;

			IsMiniGameTeaserRunning = true;
			// Remove-then-add keeps one listener however many times the teaser is played.
			EndTeaseMiniGamePickUntilFailSignal.RemoveListener(OnTeaserFinished);
			EndTeaseMiniGamePickUntilFailSignal.AddListener(OnTeaserFinished);

			StartTeaseMiniGamePickUntilFailSignal.Dispatch();
		}

		#endregion


		public void StartMiniGameRecovery(StartMiniGameRequest request)
		{
			// Note: common logic for all game types between normal game flow and recovery flow.
			// Difference is only in which signals we are subscribing for finishing the game.
			switch (request.Type)
			{
				// Recovery listeners are added without a prior remove, and each removes itself
				// when it fires. BombStrike takes the default branch, so it gets no recovery
				// handling but still starts normally.
				case MiniGameNameType.PickUntilFail:
					EndMiniGamePickUntilFailSignal.AddListener(OnPickUntilFailFinishedAfterRecovery);
					break;
				case MiniGameNameType.GiftAfterPurchase3Chests:
					EndMiniGameAfterPurchase3ChestsSignal.AddListener(OnPurchase3ChestsFinishedAfterRecovery);
					break;
				case MiniGameNameType.Pinata:
					EndMiniGameAfterPurchasePinataSignal.AddListener(OnPinataFinishedAfterRecovery);
					break;
				default:
					break;
			}

			// StartMiniGame also adds the usual finish listener, so on completion both that
			// listener and the recovery handler run. Clearing the flags twice has no further
			// effect.
			StartMiniGame(request);
		}

		private void OnPickUntilFailFinishedAfterRecovery()
		{
			EndMiniGamePickUntilFailSignal.RemoveListener(OnPickUntilFailFinishedAfterRecovery);
			// Note: reset loginResponse data to null so we don't show the recovery again on next login
			LoginResponseContainer.LoginResponse.MgpufData = null;
			OnFinishedAfterRecovery();
		}

		private void OnPurchase3ChestsFinishedAfterRecovery()
		{
			EndMiniGameAfterPurchase3ChestsSignal.RemoveListener(OnPurchase3ChestsFinishedAfterRecovery);
			// Note: reset loginResponse data to null so we don't show the recovery again on next login
			LoginResponseContainer.LoginResponse.MgapInfo = null;
			OnFinishedAfterRecovery();
		}

		/// <summary>
		/// isSuccess is ignored, so the pinata data is cleared whether or not the game succeeded.
		/// </summary>
		private void OnPinataFinishedAfterRecovery(bool isSuccess)
		{
			EndMiniGameAfterPurchasePinataSignal.RemoveListener(OnPinataFinishedAfterRecovery);
			// Note: reset loginResponse data to null so we don't show the recovery again on next login
			LoginResponseContainer.PinataData = null;
			OnFinishedAfterRecovery();
		}

		/// <summary>
		/// Adapts the pinata end signal's bool argument to OnMiniGameFinished.
		/// </summary>
		private void OnPinataFinished(bool isSuccess) => OnMiniGameFinished();

		private void OnFinishedAfterRecovery()
		{
			OnMiniGameFinished();
			// Runs the queued wheel screen actions after a recovered game finishes.
			WheelScreenActionsQueue.Trigger();
		}

		public void StartMiniGame(StartMiniGameRequest request)
		{
			// Set before the switch, so a type with no case leaves the flag true, with no end
			// listener to clear it.
			IsMiniGameRunning = true;
			switch (request.Type)
			{
				case MiniGameNameType.PickUntilFail:
					PickUntilFailStartMiniGame(request);
					break;

				case MiniGameNameType.GiftAfterPurchase3Chests:
					GiftAfterPurchase3ChestsStartMiniGame();
					break;

				case MiniGameNameType.Pinata:
					PinataStartMiniGame(request);
					break;

				case MiniGameNameType.BombStrike:
					BombStrikeStartMiniGame(request);
					break;
			}
		}

		private void BombStrikeStartMiniGame(StartMiniGameRequest request)
		{
			// The as cast yields null for a request of another type, and reading castRequest.Data
			// then throws NullReferenceException. The caller must pass a
			// StartBombStrikeMiniGameRequest.
			var castRequest = request as StartBombStrikeMiniGameRequest;

			// Unbinding before binding replaces any data left from an earlier game, and
			// CrossContext makes the binding available to other Strange contexts.
			InjectionBinder.Unbind<BombStrikeMiniGameData>();
			InjectionBinder.Bind<BombStrikeMiniGameData>().ToValue(castRequest.Data).CrossContext();

			// Remove-then-add keeps a single finish listener across repeated starts.
			EndMiniGameBombStrikeSignal.RemoveListener(OnMiniGameFinished);
			EndMiniGameBombStrikeSignal.AddListener(OnMiniGameFinished);

			TransitionToMiniGameBombStrikeSignal.Dispatch();
		}

		private void PinataStartMiniGame(StartMiniGameRequest request)
		{
			var castRequest = request as StartPinataMiniGameRequest;

			InjectionBinder.Unbind<MiniGameAfterPurchasePinataData>();
			InjectionBinder.Bind<MiniGameAfterPurchasePinataData>().ToValue(castRequest.Data).CrossContext();

			EndMiniGameAfterPurchasePinataSignal.RemoveListener(OnPinataFinished);
			EndMiniGameAfterPurchasePinataSignal.AddListener(OnPinataFinished);

			StartMiniGameAfterPurchasePinataSignal.Dispatch();
		}

		/// <summary>
		/// Takes no request data: this type binds nothing and only dispatches its start signal.
		/// </summary>
		private void GiftAfterPurchase3ChestsStartMiniGame()
		{

			EndMiniGameAfterPurchase3ChestsSignal.RemoveListener(OnMiniGameFinished);
			EndMiniGameAfterPurchase3ChestsSignal.AddListener(OnMiniGameFinished);

			StartMiniGameAfterPurchase3ChestsSignal.Dispatch();
		}

		private void PickUntilFailStartMiniGame(StartMiniGameRequest request)
		{
			// The same cast rule applies: a request that isn't a StartPickUntilFailRequest leads
			// to a NullReferenceException on the next line.
			var castRequest = request as StartPickUntilFailRequest;

			InjectionBinder.Unbind<MiniGamePickUntilFailData>();
			InjectionBinder.Bind<MiniGamePickUntilFailData>().ToValue(castRequest.Data).CrossContext();

			EndMiniGamePickUntilFailSignal.RemoveListener(OnMiniGameFinished);
			EndMiniGamePickUntilFailSignal.AddListener(OnMiniGameFinished);

			StartPickUntilFailMiniGameSignal.Dispatch();
		}

		public IPromise LoadMiniGame(MiniGameNameType miniGameType)
		{
			// -1 marks a type with no mini game scene. That case returns a rejected promise
			// instead of throwing, so callers see the error through the promise chain.
			int sceneIndex = PirateKingsSceneManager.GetMinigameSceneIndex(miniGameType);
			if (sceneIndex == -1)
				return Promise.Rejected(new Exception($"Failed to load target scene, invalid minigame type: { miniGameType }"));

			return PirateKingsSceneManager.LoadScene(sceneIndex);
		}

		public IPromise UnloadMiniGame(MiniGameNameType miniGameType)
		{
			// Same lookup and -1 check as LoadMiniGame, returning a rejected promise for an
			// unknown type.
			int sceneIndex = PirateKingsSceneManager.GetMinigameSceneIndex(miniGameType);
			if (sceneIndex == -1)
				return Promise.Rejected(new Exception($"Failed to unload target scene, invalid minigame type: { miniGameType }"));

			return PirateKingsSceneManager.UnloadScene(sceneIndex);
		}
	}
}
