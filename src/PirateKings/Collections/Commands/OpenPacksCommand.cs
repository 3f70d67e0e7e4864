/*
 * Plays a queue of card packs in a dedicated display scene, one pack after another. Execute loads
 * the scene under one input lock, waits five frames, then swaps it for a UGuiOnly lock and starts
 * TryOpeningPacks. Each pack taken from the shared queue goes through its opening animation,
 * analytics, rewards and a new-card signal. Reward completion calls TryOpeningPacks again, so the
 * queue drains pack by pack. Both OnSuccess and OnFail settle the caller's promise and then unload
 * the scene, remove the second lock and release the command.
 */
using System;
using System.Collections.Generic;
using MideRel;
using PirateKings.Collections.AssetProvider;
using PirateKings.Collections.Commands.ShowPackCommands;
using PirateKings.Collections.Signals;
using PirateKings.Collections.Views;
using PirateKings.Framework.Services;
using PirateKings.Game.Gameplay;
using PirateKings.Input;
using RSG;
using strange.extensions.command.impl;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.Definitions;
using PirateKings.Utils;

namespace PirateKings.Collections.Commands
{
    public class OpenPacksCommand : Command
    {
        #region Injections

        [Inject]
        public ILegacyInputManager InputManager { get; set; }

        [Inject]
        public IPopupManager PopupManager { get; set; }

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        [Inject]
        public IAlbumsAssetProvider AlbumsAssetProvider { get; set; }

        [Inject]
        public CardNewStateChangedSignal CardNewStateChangedSignal { get; set; }
        #endregion

        #region Members

        /// <summary>
        /// Lock used only while the scene loads; the UGuiOnly lock below replaces it once the scene
        /// is up.
        /// </summary>
        private readonly InputLockRequest _inputLockRequest =
            new InputLockRequest(InputMode.None, nameof(OpenPacksCommand), nameof(OpenPacksCommand), false);
        private readonly InputLockRequest _inputLockRequestAfterSceneLoad =
            new InputLockRequest(InputMode.UGuiOnly, nameof(OpenPacksCommand), nameof(OpenPacksCommand), false);

        /// <summary>
        /// Caller's promise, resolved by OnSuccess once the queue is empty or rejected by OnFail
        /// with the failing exception.
        /// </summary>
        private readonly Promise _doneShowingPacksPromise;
        /// <summary>
        /// Shared with the caller through the signal data; each TryOpeningPacks call removes at
        /// most one entry.
        /// </summary>
        private readonly Queue<PackAssets> _showPacksData;

        /// <summary>
        /// Pack currently on screen; the reward handlers read its definition and rewards promise
        /// after the dequeue.
        /// </summary>
        private PackAssets _currentPackAssets;
        private InputLockObject _openPacksInputLock;
        private InputLockObject _openPacksAfterSceneLoadInputLock;
        #endregion

        #region Constructor

        public OpenPacksCommand(ShowPackSignalData showPackSignalData)
        {
            _doneShowingPacksPromise = showPackSignalData.ShowPackFinishedPromise;
            _showPacksData = showPackSignalData.PackAssets;
        }
        #endregion

        public override void Execute()
        {
            // Keeps the command alive across the asynchronous chain; the matching Release runs at
            // the end of UnloadAndUnlock.
            Retain();
            _openPacksInputLock = InputManager.LockInput(_inputLockRequest);
            PopupManager.ShowLoader();
            PirateKingsSceneManager.LoadCollectionsPackDisplayScene()
                .Then(() => CoroutineService.WaitForFramesAmount(5))
                .Then(() => InputManager.UnlockInput(_openPacksInputLock))
                .Then(() => { _openPacksAfterSceneLoadInputLock = InputManager.LockInput(_inputLockRequestAfterSceneLoad); })
                .Then(() => TryOpeningPacks())
                .Catch(OnFail);
        }

        private void TryOpeningPacks()
        {
            // A null queue fails the whole command, while an empty one is success. Example with
            // two queued packs: the first and second calls dequeue them, and the third finds Count
            // 0 and calls OnSuccess.
            if (_showPacksData == null)
            {
                OnFail(new Exception("Pack Failed Opening"));
                return;
            }

            if (_showPacksData.Count == 0)
            {
                OnSuccess();
                return;
            }

            _currentPackAssets = _showPacksData.Dequeue();
            // Done attaches SendOnboardingAnalytics after the Catch, so it runs once the chain
            // settles, including after OnFailedOpeningPack has handled a failure.
            _currentPackAssets.PackDataPromise
                .Then(packData => PlayOpeningPackAnimation(packData))
                .Then(() => SendAlbumPackAnalytics(true))
                .Then(() => TryShowPackRewards())
                .Then(() => UpdateNewCardsIndication())
                .Catch(OnFailedOpeningPack)
                .Done(SendOnboardingAnalytics);
        }

        private void UpdateNewCardsIndication()
        {
            CardNewStateChangedSignal.Dispatch();
        }

        /// <summary>
        /// A failed pack does not stop the command. It is logged and reported as not completed, and
        /// its rewards are still shown, which moves on to the next pack.
        /// </summary>
        private void OnFailedOpeningPack(Exception exception)
        {
            Debugger.Log($"Failed to open Pack: {exception}", Debugger.LogLevelType.Error, LogEntryCategory.Collections);
            SendAlbumPackAnalytics(false);
            TryShowPackRewards();
            UpdateNewCardsIndication();
        }

        private IPromise TryShowPackRewards()
        {
            // Hidden here too because a rejected card-data promise skips PlayOpeningPackAnimation,
            // which is the other place the loader is hidden.
            PopupManager.HideLoader();
            // The next pack starts only after this pack's rewards have played; a failure goes to
            // OnFailedShowPackRewards.
            return _currentPackAssets.CollectionsRewardsData
                .Then(rewardsData => PlayShowPackRewards(rewardsData))
                .Then(() => TryOpeningPacks())
                .Catch(OnFailedShowPackRewards);
        }

        private void OnFailedShowPackRewards(Exception exception)
        {
            // Fallback rewards data: the first two arguments are null, and only the pack
            // definition's set and album completion prizes are kept.
            var emptyRewardsData = new CollectionsRewardsData(null, null,
                _currentPackAssets.PackDefinition.SetsCompletionPrizes, 
                _currentPackAssets.PackDefinition.AlbumsCompletionPrizes);
            PlayShowPackRewards(emptyRewardsData)
                .Then(() => TryOpeningPacks())
                .Catch(OnFailedShowPackRewardsBackup);
        }

        private void OnFailedShowPackRewardsBackup(Exception exception)
        {
            Debugger.Log($"Failed to show prizes: {exception}", Debugger.LogLevelType.Error, LogEntryCategory.Collections);
            TryOpeningPacks();
        }

        private IPromise PlayOpeningPackAnimation(CardPackData cardPackData)
        {
            PopupManager.HideLoader();
            var promise = JellyServiceLocator.CollectionPackOpeningView.ShowPackOpeningSequence(cardPackData);
            return promise;
        }

        private IPromise PlayShowPackRewards(CollectionsRewardsData collectionsRewardsData)
        {
            // Packs whose definition reports no prizes skip the completion animations and resolve
            // at once, whatever rewards data was passed in.
            if (!_currentPackAssets.PackDefinition.HasPrizes())
            {
                return Promise.Resolved();
            }
            return JellyServiceLocator.CollectionsRewardsManager.ShowSetAndAlbumCompleteAnimations(collectionsRewardsData);
        }
        
        private void OnSuccess()
        {
            _doneShowingPacksPromise.SafeResolve();
            UnloadAndUnlock();
        }

        private void OnFail(Exception exception)
        {
            // Removes the scene-load lock as well, because the failure can happen before the chain
            // has unlocked it.
            InputManager.UnlockInput(_openPacksInputLock);
            PopupManager.HideLoader();
            _doneShowingPacksPromise.SafeReject(exception);
            UnloadAndUnlock();
        }

        private void SendAlbumPackAnalytics(bool wasAnimationCompleted)
        {
            AnalyticsManager.SendAlbumPackAnimationCompletedEvent(wasAnimationCompleted);
        }

        private void SendOnboardingAnalytics()
        {
            if (!LoginResponseContainer.IsCollectionsTutorialCompleted)
            {
                AnalyticsManager.SendCollectionsOnboardingRevealingCardsEvent();
            }
        }

        private void UnloadAndUnlock()
        {
            // Input stays under the UGuiOnly lock until the scene has unloaded; Release then ends
            // the command retained in Execute.
            PirateKingsSceneManager.UnloadCollectionsPackDisplayScene()
                .Then(() => InputManager.UnlockInput(_openPacksAfterSceneLoadInputLock))
                .Done(Release);
        }
    }
}
