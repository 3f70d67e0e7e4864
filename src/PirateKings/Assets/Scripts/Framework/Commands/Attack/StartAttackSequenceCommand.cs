/*
 * Runs the opening of an attack after a wheel spin. It checks that the spin response has a target
 * and an island, loads that island into the shared attack island and OtherPlayerIslandManager, and
 * then chains cannon show, cannon load and the attack transition as promises. It then waits for
 * the enemy island to finish loading. Input is fully locked while this runs; DoneSuccess unlocks
 * it and relocks it to GUI-only so the player can pick a target. Retain keeps the command alive
 * across the asynchronous chain until Release or Fail ends it.
 */
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Services;
using PirateKings.Game.Events;
using PirateKings.Game.MyPirateAvatar.DataTypes;
using PirateKings.Game.MyPirateAvatar.Inventory;
using PirateKings.GUI;
using PirateKings.Input;
using RSG;
using strange.extensions.command.impl;
using System;
using System.Collections;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Commands.Attack
{
    public class StartAttackSequenceCommand : Command
    {
        /// <summary>
        /// Spin result that supplies the target player, the island and the revenge list;
        /// PrepareForAttack rejects when the island or the target is null.
        /// </summary>
        readonly SpinWheelResponse _spinWheelResponseResult;

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        [Inject]
        public OtherPlayerIslandManager OtherPlayerIslandManager { get; set; }

        [Inject]
        public IPirateKingsGameplayEventBus PirateKingsGameplayEventBus { get; set; }

        [Inject]
        public IPirateAvatarsInventory PirateAvatarsInventory { get; set; }

        [Inject]
        public IWheelBetsController WheelBetsController { get; set; }

        /// <summary>
        /// Writes ForcedAfterDisconnection onto the shared AttackManager at construction, before
        /// Execute runs, so the value is set even when the attack later fails.
        /// </summary>
        public StartAttackSequenceCommand(SpinWheelResponse result, bool forcedAfterDisconnection)
        {
            _spinWheelResponseResult = result;
            AttackManager.Instance.ForcedAfterDisconnection = forcedAfterDisconnection;
        }

        public override void Execute()
        {
            // Retain keeps the command from finishing when Execute returns, because every step
            // after PrepareForAttack completes later through the promise chain.
            Retain();

            // Each Then waits for the previous step's promise, so the cannon animations and the
            // transition start only after PrepareForAttack resolves. A rejection from any step
            // skips the remaining Then steps and reaches DoneFail.
            PrepareForAttack()
                .Then(() => CannonAnimations.Instance.ShowCannon())
                .Then(() => CannonAnimations.Instance.PlayCannonLoad())
                .Then(() => TransitionManager.Instance.TransitionPromised(TransitionManager.TransitionState.Attack))
                .Then(() => OnReachedEnemyIsland())
                .Catch(DoneFail)
                .Done(DoneSuccess);
        }

        void DoneSuccess()
        {
            // Removes the full lock taken in PrepareForAttack and replaces it with a GUI-only
            // lock, leaving only GUI interaction open while the player chooses a target.
            UnlockInput();
            LockGuiInput();
            Release();
        }

        void DoneFail(Exception e)
        {
            // A null exception still unlocks input and fails the command; only the log entry is
            // skipped.
            if (e != null)
            {
                Debugger.Log(e.Message, Debugger.LogLevelType.Error,LogEntryCategory.GameplayAttack);
            }

            UnlockInput();
            Fail();
        }

        void LockAllInput()
        {
            AttackManager.Instance.LockInput(InputMode.None, "Begin Attack Sequence");
        }

        void LockGuiInput()
        {
            AttackManager.Instance.LockInput(InputMode.GuiOnly, "User chooses target");
        }

        void UnlockInput()
        {
            AttackManager.Instance.UnlockInput();
        }

        IPromise PrepareForAttack()
        {
            // The attack island is activated before the null check, so it is already active when
            // the rejected path shows the server error popup.
            IslandManager.Instance.AttackIsland.gameObject.SetActive(true);
            if (_spinWheelResponseResult.RandomAttackIsland == null || _spinWheelResponseResult.RandomAttackTarget == null)
            {
                UnityEngine.Debug.LogError("Island is null");
                GUIManager.Instance.ShowSimpleTextPopup(SimpleTextPopup.MessageTextType.ServerError);
                return Promise.Rejected(new Exception("Island is null"));
            }

            IslandManager.Instance.AttackIsland.Type = Island.IslandType.AttackIsland;
            // Both flags are reset so that FinishAttackBeginSequence waits for this island's load
            // and not for a value left over from an earlier attack.
            OtherPlayerIslandManager.DidReachIslandView = OtherPlayerIslandManager.ViewIslandLoaded = false;
            CoroutineService.StartCoroutine(OtherPlayerIslandManager.ChangeIslandState(true, true));

            IslandManager.Instance.AttackIsland.Shield.HideShield();

            LockAllInput();

            OtherPlayerIslandManager.CurrentPlayer = _spinWheelResponseResult.RandomAttackTarget;
            OtherPlayerIslandManager.RandomIsland = _spinWheelResponseResult.RandomAttackIsland;

            // True when CompareTo returns 0 between the target's island and the player's own
            // island object.
            AttackManager.Instance.IsTargetHasTheSameIsland = _spinWheelResponseResult.RandomAttackIsland.CompareTo(IslandManager.Instance.PlayerIsland.IslandObject) == 0;

            // Island items load in a coroutine and this method returns without waiting for them;
            // FinishAttackBeginSequence later polls ViewIslandLoaded instead.
            CoroutineService.StartCoroutine(IslandManager.Instance.AttackIsland.SetItems(_spinWheelResponseResult.RandomAttackIsland, OtherPlayerIslandManager.OnLoadedIslandItems));

            PirateKingsGameplayEventBus.ReportAttackSequenceStarted(_spinWheelResponseResult.RandomAttackTarget.PirateAvatar);

            // load enemy flag
            PirateAvatar pirateAvatar = PirateAvatarsInventory[_spinWheelResponseResult.RandomAttackTarget.PirateAvatar];
            // The flag texture is applied whenever the asynchronous callback fires, independent of
            // the promise chain, and resultType is not checked.
            pirateAvatar.GetIconsVisualDataAsync(
                (resultType, visualData) =>
                {
                    IslandManager.Instance.AttackIsland.SetFlag(visualData.PirateFlagTexture);
                });

            AttackManager.Instance.SetNewTarget(_spinWheelResponseResult.RandomAttackTarget);

            Resources.UnloadUnusedAssets();

            //Update revenge menu
            AttackMenu.Instance.UpdateRevengeList(_spinWheelResponseResult.RandomAttackTarget, _spinWheelResponseResult.RevengeList);

            //Hide the spin wheel button
            Wheel.Instance.SetButtonVisibility(false);

            //set the bet multiplier
            CannonAnimations.Instance.SetCannonMultiplierIndicator(WheelBetsController.CurrentBetMultiplier);

            // Resolves at once, while the loading started above keeps running in coroutines.
            return Promise.Resolved();
        }

        IPromise OnReachedEnemyIsland()
        {
            // Wraps the coroutine in a promise that FinishAttackBeginSequence resolves, so the
            // chain's final step waits for the island to load.
            var promise = new Promise();
            CoroutineService.StartCoroutine(FinishAttackBeginSequence(promise));

            return promise;
        }

        IEnumerator FinishAttackBeginSequence(Promise onCompletedPromise)
        {
            // Marks that the Attack transition has reached the enemy island; this runs only after
            // the transition promise resolved.
            OtherPlayerIslandManager.DidReachIslandView = true;

            // The loading icon is placed 4 world units above the cannon, converted to GUI
            // coordinates.
            LoadingIcon.Instance.Show(CameraManager.WorldPointToGUIPoint(CannonAnimations.Instance.transform.position + Vector3.up * 4));

            // Polls once per frame and shows the island's load progress until ViewIslandLoaded
            // becomes true.
            while (!OtherPlayerIslandManager.ViewIslandLoaded)
            {
                LoadingIcon.Instance.ShowPercent(IslandManager.Instance.AttackIsland.GetIslandLoadProgress());
                yield return new WaitForEndOfFrame();
            }

            LoadingIcon.Instance.Hide();

            CoroutineService.StartCoroutine(AttackButtons.Instance.SetAttackButtonsVisibility(true));

            // Resolves once the attack-buttons coroutine has been started, without waiting for it
            // to finish.
            onCompletedPromise.Resolve();
        }
    }
}
