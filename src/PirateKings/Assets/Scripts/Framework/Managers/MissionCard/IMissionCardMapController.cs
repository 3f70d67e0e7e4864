/*
 * Builds and animates the mission card trail map. BuildMap turns target data into an array of
 * RectTransforms delivered through a promise. The Animate methods move the trail from a start
 * index toward a chest, the next target or the grand prize, while SetTrailToIndex places it
 * directly without animation.
 */
using System;
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using RSG;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Managers.MissionCard
{
	public interface IMissionCardMapController
	{
		IPromise<RectTransform[]> BuildMap(TargetMapData []targets);
		IPromise AnimateTrailIndexToChest(int startIndex);
		IPromise AnimateTrailIndexToNext(int startIndex);
		IPromise AnimateTrailChestToNext(int startIndex);
		IPromise AnimateTrailIndexToGrandPrize(int startIndex);
		IPromise PlayIntroductionAnimation();
		void SetTrailToIndex(int targetIndex, bool isChest);
		void CenterScrollOnIndex(int startIndex);
		void SetInteractable(bool isInteractable);
		void SetTrailBackColor(Color color);

		event Action MapInteraction;
	}
}
