/*
 * Returns the player from a target scene to the mission card. It locks card input and plays the
 * loader, then unloads the target scene, re-enables the card camera, stops the loader and fetches
 * fresh card data. It then logs target-end analytics and, for a completed target, plays the
 * completion flow before releasing. The command retains itself across this asynchronous chain, and
 * any rejected step goes to OnFail.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using PirateKings.Framework.Services;
using PirateKings.Game.Gameplay;
using PirateKings.Assets.Scripts.Utils;
using RSG;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Missions
{
	public class GoFromTargetToMissionCardCommand : Command
	{
		/// <summary>
		/// Payload from the signal, holding the exit target type and whether the target was
		/// completed or timed out.
		/// </summary>
		private readonly ExitBsTargetSceneData _exitBsTargetSceneData;

		[Inject]
		public IMissionCardManager MissionCardManager { get; set; }

		[Inject]
		public IMiniGameFxManager MiniGameFxManager { get; set; }

		[Inject]
		public IMissionsService MissionsService { get; set; }

		[Inject]
		public BsMissionTargetData TargetData { get; set; }

		public GoFromTargetToMissionCardCommand(ExitBsTargetSceneData exitTargetSceneData)
		{
			_exitBsTargetSceneData = exitTargetSceneData;
		}

		public override void Execute()
		{
			// Keeps the command alive until Release or Fail is called at the end of the
			// asynchronous chain.
			Retain();
			MissionCardManager.LockInput();
			MiniGameFxManager.PlayMissionLoaderAnimation()
				.Then(() => UnloadTargetScene(_exitBsTargetSceneData.TargetType))
				.Then(() => MissionCardManager.EnableCamera(true))
				.Then(() => MiniGameFxManager.StopMissionLoaderAnimation())
				.Then(MissionsService.GetMissionCardData)
				.Catch(OnFail)
				.Done(missionCardData => FinishNavigation(missionCardData, _exitBsTargetSceneData));
		}

		private IPromise UnloadTargetScene(MissionTargetType targetType)
		{
			int sceneIndex = PirateKingsSceneManager.GetMissionTargetSceneIndex(targetType);
			// A value of -1 means the target type has no scene; the rejected promise sends the
			// chain to OnFail.
			if (sceneIndex == -1)
			{
				return Promise.Rejected(new Exception($"Can't unload target scene. Invalid target type: {targetType}"));
			}

			return PirateKingsSceneManager.UnloadScene(sceneIndex);
		}

		private void FinishNavigation(MissionCardData missionCardData, ExitBsTargetSceneData exitBsTargetSceneData)
		{
			int targetIndex = TargetData.TargetIndex;
			MissionTargetInfo currentTarget = missionCardData.GetTargetInfo(targetIndex);

			bool isTargetCompleted = exitBsTargetSceneData.IsTargetCompleted;
			bool hasTimeEnded = exitBsTargetSceneData.HasTimeEnded;
			
			SetDataForAnalytics(missionCardData.MissionId, currentTarget, isTargetCompleted, hasTimeEnded, currentTarget.Prizes);

			if (isTargetCompleted)
			{
				// Stays null when the current target is the last one in the mission.
				MissionTargetInfo nextTarget = null;
				if (missionCardData.IsLastTarget(targetIndex) == false)
				{
					nextTarget = missionCardData.GetTargetInfo(targetIndex + 1).Clone();
				}

				MissionCardManager.PlayTargetCompletedFlow(currentTarget, nextTarget)
					.Catch(OnFail)
					.Done(() => ReleaseInternal(currentTarget.HasPrizes));
			}
			else
			{
				ReleaseInternal(isPlayingTargetPrizeAnimation: false);
			}
		}

		private void SetDataForAnalytics(string missionId, MissionTargetInfo missionTargetInfo, bool isTargetCompleted, bool hasTimeEnded, List<MissionValuableGift> prize = null)
		{
			string targetId = missionTargetInfo.TargetIdForAnalytics;
			MissionTargetGameType targetGameType = missionTargetInfo.TargetType;
			// The prize type name becomes the key, so two prizes of the same type would make
			// ToDictionary throw; a null list gives a null map.
			Dictionary<string, long> prizes = prize?.ToDictionary(data => data.Type.ToString(), data => data.Amount);
			var analyticsData = new MissionTargetEndAnalyticsData(isTargetCompleted, hasTimeEnded, prizes);
			SendAnalytics(analyticsData);
		}

		private void SendAnalytics(MissionTargetEndAnalyticsData analyticsData)
		{
			AnalyticsManager.LogTargetEnd(analyticsData);
		}

		private void OnFail(Exception e)
		{
			// Input is unlocked and the card notified before Fail, so the card is usable again
			// after an error.
			MissionCardManager.UnlockInput();
			MissionCardManager.OnBackFromTarget();
			Debugger.Log(
				$"Error occured when returning to mission card from target: {e.Message}",
				Debugger.LogLevelType.Error,
				Assets.Scripts.Utils.LogEntryCategory.Missions);
			Fail();
		}

		private void ReleaseInternal(bool isPlayingTargetPrizeAnimation)
		{
			if (isPlayingTargetPrizeAnimation == false)
			{
				MissionCardManager.UnlockInput();
			}

			Release();
		}

		public override void Release()
		{
			// Runs for every path that ends in Release, telling the card the return from the
			// target has finished.
			MissionCardManager.OnBackFromTarget();
			base.Release();
		}
	}
}
