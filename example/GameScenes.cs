using PirateKings.Assets.Scripts.Framework.Views;
using PirateKings.Framework;
using PirateKings.Framework.Views;
using PirateKings.Game.Gameplay;
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    /// <summary>
    /// What the scene files would hold: the GameObjects each scene of the build starts with. The
    /// example and the tests register the scenes through this one class.
    /// </summary>
    public static class GameScenes
    {
        public static void Register()
        {
            Scenes.Register(0, "Bootstrapper", () => new GameObject("Bootstrapper").AddComponent<BootstrapperContextView>());
            Scenes.Register(1, "Preloader", BuildPreloader);
            Scenes.Register((int)PirateKingsSceneManager.Scene.Main, "Main", BuildMain);
        }

        private static void BuildMain()
        {
            new GameObject("TransitionManager").AddComponent<TransitionManager>();
            new GameObject("GUIManager").AddComponent<GUIManager>();
            new GameObject("AudioManager").AddComponent<AudioManager>();
            new GameObject("GameManager").AddComponent<GameManager>();
            new GameObject("TutorialManager").AddComponent<TutorialManager>();
            new GameObject("SlotMachine").AddComponent<SlotMachine>();
            new GameObject("SpinBar").AddComponent<SpinBar>();
            new GameObject("IslandManager").AddComponent<IslandManager>();
            new GameObject("LoadingIcon").AddComponent<LoadingIcon>();
        }

        private static void BuildPreloader()
        {
            var root = new GameObject("Preloader");
            root.AddComponent<PreloginContextView>();
            var view = new GameObject("PreloaderView");
            view.transform.SetParent(root.transform);
            view.AddComponent<PreloaderView>();
            view.transform.Find("gdprCompliancePopupPrefab").gameObject.AddComponent<GdprPopupView>();
        }
    }
}
