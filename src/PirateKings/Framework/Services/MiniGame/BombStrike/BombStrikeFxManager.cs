/*
 * Spawns the bomb hit effect under a given transform and shakes the camera with one of two fixed
 * parameter sets. The returned promise is the one the spawned view's strike animation returns.
 */
using PirateKings.Framework.Mediators.MiniGames.BombStrike;
using RSG;
using UnityEngine;

namespace PirateKings.Framework.Services.MiniGame.BombStrike
{
	public class BombStrikeFxManager : MonoBehaviour, IBombStrikeFxManager
	{
		[SerializeField] private BombHitFxView _bombStrikePrefab;
		[SerializeField] private AdvancedCameraShake _cameraShake;
		
		/// <summary>
		/// Preset vectors handed to AdvancedCameraShake; the big set is larger on every component.
		/// </summary>
		private readonly Vector3 _bigShakeParams = new Vector3(1, 30, 5);
		private readonly Vector3 _smallShakeParams = new Vector3(0.6f, 20, 4);

		public IPromise SpawnBombAndPlayStrikeAnimation(Transform locationToSpawn, bool shouldPlayPrizeWowFx)
		{
			// Passing false places the effect at the prefab's local offset under locationToSpawn
			// rather than keeping a world position.
			BombHitFxView bombStrikeFxInstance = Instantiate(_bombStrikePrefab, locationToSpawn, false);
			return bombStrikeFxInstance.PlayBombStrikeAnimation(shouldPlayPrizeWowFx);
		}

		public void ShakeCamera(bool bigShake)
		{
			Vector3 shakeParams = bigShake ? _bigShakeParams : _smallShakeParams;
			_cameraShake.ShakeCamera(shakeParams);
		}
	}
}
