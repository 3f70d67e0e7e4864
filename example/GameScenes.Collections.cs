using PirateKings.Collections;
using PirateKings.Collections.Views;
using PirateKings.Game.Gameplay;
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    public static partial class GameScenes
    {
        static partial void RegisterCollectionsScenes()
        {
            Scenes.Register((int)PirateKingsSceneManager.Scene.CollectionsView, "CollectionsView", () => BuildSceneRoot<CollectionsViewContextView>("CollectionsView"));
            Scenes.Register((int)PirateKingsSceneManager.Scene.CollectionsPackDisplay, "CollectionsPackDisplay", () => BuildSceneRoot<CollectionsPackDisplayContextView>("CollectionsPackDisplay"));
        }

        /// <summary>
        /// The main screen's button that opens the album.
        /// </summary>
        static partial void AddCollectionsViews(GameObject gameplay)
        {
            var navButton = new GameObject("CollectionsNavButton");
            navButton.transform.SetParent(gameplay.transform);
            navButton.AddComponent<CollectionsNavButtonView>();
        }

        /// <summary>
        /// A collections scene: its context view, whose views (blank art) are built under it before it wakes.
        /// </summary>
        private static void BuildSceneRoot<T>(string name) where T : Component
        {
            var root = new GameObject(name);
            root.SetActive(false);
            root.AddComponent<T>();
            root.SetActive(true);
        }
    }
}
