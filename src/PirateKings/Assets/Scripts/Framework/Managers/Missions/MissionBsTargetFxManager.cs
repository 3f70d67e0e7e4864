/*
 * Spawns the bomb-strike effect under a given transform and shakes the camera, returning promises
 * that the boss target chains into its hit sequence.
 */
using PirateKings.Framework.Mediators.MiniGames.BombStrike;
using MideRel.Extensions;
using RSG;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Managers.Missions
{
    public class MissionBsTargetFxManager : MonoBehaviour
    {
        [SerializeField] private BombHitFxView _bombStrikePrefab;
        [SerializeField] private AdvancedCameraShake _cameraShake;

        private readonly Vector3 _bigShakeParams = new Vector3(1f, 30, 5);
        private readonly Vector3 _smallShakeParams = new Vector3(0.6f, 20, 4);

        public IPromise SpawnBombAndPlayStrikeAnimation(Transform locationToSpawn, bool shouldPlayPrizeWowFx)
        {
            BombHitFxView bombInstance = Instantiate(_bombStrikePrefab, locationToSpawn);
            // The effect is parented to the hit pivot, and the returned promise is the animation's
            // own.
            return bombInstance.PlayBombStrikeAnimation(shouldPlayPrizeWowFx);
        }

        public IPromise ShakeCamera(bool bigShake)
        {
            Vector3 shakeParams = bigShake ? _bigShakeParams : _smallShakeParams;
            _cameraShake.ShakeCamera(shakeParams);
            // The shake is started but not awaited, because the promise is already resolved when
            // returned.
            return Promise.Resolved();
        }
    }
}
