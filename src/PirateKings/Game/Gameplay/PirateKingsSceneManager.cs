/*
 * Maps mini-game and mission target types to scene build indices and wraps the engine's
 * asynchronous scene loading in RSG promises. Callers get an index from one of the Get methods,
 * pass it to LoadScene or UnloadScene, and continue in the promise's Then or Catch. A result of -1
 * from the Get methods means the type has no scene. Rejections all come through Rejected, so they
 * carry a plain Exception whose message names the action and the index.
 */
using System;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.MiniGames;
using RSG;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PirateKings.Game.Gameplay
{
    /// <summary>
    /// Loads and unloads the game's additive scenes by build index; each promise resolves once the
    /// engine has finished the load or unload, and rejects when the index has no scene.
    /// </summary>
    public static class PirateKingsSceneManager
    {
        /// <summary>
        /// Each value is a scene's build index and is passed straight to the engine, so it must
        /// match the build settings order. Gaps such as 8, 9 and 18 to 21 are indices that no name
        /// here covers.
        /// </summary>
        public enum Scene
        {
            Bootstrapper = 0,
            Preloader = 1,
            Main = 2,
            Disclaimer = 3,
            PickUntilFail = 4,
            GiftAfterPurchase3Chests = 5,
            BombStrikeMiniGame = 6,
            Pinata = 7,
            MissionCard = 10,
            BombStrikeIslandsMap = 11,
            BombStrikeOceanMap = 12,
            BombStrikeClassic = 13,
            BombStrikeTowerDefence = 14,
            BombStrikeBossShip = 15,
            BuildIsland = 16,
            BombStrikeBossBigFort = 17,
            CollectionsView = 22,
            CollectionsPackDisplay = 23
        }

        /// <summary>
        /// Any mini-game type not listed gives -1, which callers should check before loading.
        /// </summary>
        public static int GetMinigameSceneIndex(MiniGameNameType miniGameType)
        {
            switch (miniGameType)
            {
                case MiniGameNameType.PickUntilFail:
                    return (int)Scene.PickUntilFail;
                case MiniGameNameType.GiftAfterPurchase3Chests:
                    return (int)Scene.GiftAfterPurchase3Chests;
                case MiniGameNameType.BombStrike:
                    return (int)Scene.BombStrikeMiniGame;
                case MiniGameNameType.Pinata:
                    return (int)Scene.Pinata;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Only the listed mission types have a scene; BombStrikeBossBigFort_1 maps to the single
        /// BombStrikeBossBigFort scene, and anything else gives -1.
        /// </summary>
        public static int GetMissionTargetSceneIndex(MissionTargetType targetType)
        {
            switch (targetType)
            {
                case MissionTargetType.BombStrikeIslandsMap:
                    return (int)Scene.BombStrikeIslandsMap;
                case MissionTargetType.BombStrikeOceanMap:
                    return (int)Scene.BombStrikeOceanMap;
                case MissionTargetType.BombStrikeClassic:
                    return (int)Scene.BombStrikeClassic;
                case MissionTargetType.BombStrikeTowerDefence:
                    return (int)Scene.BombStrikeTowerDefence;
                case MissionTargetType.BombStrikeBossShip:
                    return (int)Scene.BombStrikeBossShip;
                case MissionTargetType.BuildIsland:
                    return (int)Scene.BuildIsland;
                case MissionTargetType.BombStrikeBossBigFort_1:
                    return (int)Scene.BombStrikeBossBigFort;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Always additive, so the scenes already loaded stay loaded alongside the new one.
        /// </summary>
        public static IPromise LoadScene(int sceneBuildIndex)
        {
            return Await(SceneManager.LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Additive), "load", sceneBuildIndex);
        }

        public static IPromise UnloadScene(int sceneBuildIndex)
        {
            // An index that isn't loaded rejects at once, without asking the engine to unload
            // anything.
            if (!SceneManager.GetSceneByBuildIndex(sceneBuildIndex).isLoaded)
            {
                return Rejected("Scene " + sceneBuildIndex + " is not loaded");
            }

            return Await(SceneManager.UnloadSceneAsync(sceneBuildIndex), "unload", sceneBuildIndex);
        }

        public static IPromise LoadCollectionsPackDisplayScene()
        {
            return LoadScene((int)Scene.CollectionsPackDisplay);
        }

        public static IPromise UnloadCollectionsPackDisplayScene()
        {
            return UnloadScene((int)Scene.CollectionsPackDisplay);
        }

        /// <summary>
        /// A null operation rejects at once with a message such as "Failed to load scene 4".
        /// </summary>
        private static IPromise Await(AsyncOperation operation, string action, int sceneBuildIndex)
        {
            if (operation == null)
            {
                return Rejected("Failed to " + action + " scene " + sceneBuildIndex);
            }

            Promise promise = new Promise();
            // The promise only ever resolves from here, once the operation reports completion; the
            // callback's argument is ignored.
            operation.completed += _ => promise.Resolve();
            return promise;
        }

        /// <summary>
        /// Builds a promise that is already rejected, so callers handle an immediate failure in the
        /// same Catch as an asynchronous one.
        /// </summary>
        private static IPromise Rejected(string message)
        {
            Promise promise = new Promise();
            promise.Reject(new Exception(message));
            return promise;
        }
    }
}
