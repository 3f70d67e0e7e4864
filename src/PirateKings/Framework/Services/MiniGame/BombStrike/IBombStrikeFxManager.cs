/*
 * Spawns a bomb with its strike animation at a Transform and shakes the camera.
 */
using RSG;
using UnityEngine;

namespace PirateKings.Framework.Services.MiniGame.BombStrike
{
    public interface IBombStrikeFxManager
    {
        IPromise SpawnBombAndPlayStrikeAnimation(Transform locationToSpawn, bool shouldPlayPrizeWowFx);
        void ShakeCamera(bool bigShake);
    }
}
