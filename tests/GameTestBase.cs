using System;
using System.IO;
using System.Linq;
using Example;
using GameServerStandIn;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKingsConfigurationEditor;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the example does: the server's stand-in, the scenes, scene 0.
    /// </summary>
    [Collection("Engine")]
    public abstract class GameTestBase : IDisposable
    {
        /// <summary>
        /// One server per test instance; it is started in the constructor and stopped in Dispose.
        /// </summary>
        protected readonly GameServer Server = new GameServer();

        protected GameTestBase()
        {
            // A new folder for each test keeps one test's saved data out of the next; StartTheGame
            // leaves it alone, so a restart within one test sees the same data.
            Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Server.Start();
            PirateKingsClientMasterConfiguration.Instance.PirateKingsServerBaseAddress = Server.BaseAddress;
            PirateKingsClientMasterConfiguration.Instance.CollectionsBundlesAddress = Server.BaseAddress + "/bundles";
            StartTheGame();
        }

        /// <summary>
        /// Starts the game from scene 0 on a fresh engine; the device's saved data stays.
        /// </summary>
        protected void StartTheGame()
        {
            Engine.Reset();
            // These statics outlive Engine.Reset; clearing LoginResponse also keeps waits such as
            // LoginResponse != null from passing on the previous run's value.
            Context.firstContext = null;
            LoginResponseContainer.LoginResponse = null;
            ContestsContainer.ActiveCompetitionResponse = null;
            GameScenes.Register();
            SceneManager.LoadScene(0);
        }

        protected Player ThePlayer
        {
            // Needs a completed login, because it reads the key from LoginResponse and asks the
            // server for that player.
            get { return Server.FindPlayer(LoginResponseContainer.LoginResponse.Key); }
        }

        protected static void Click(Component parent, string path)
        {
            // Calls the button's listeners directly, with no pointer event; the path is relative
            // to parent, and a missing child throws.
            parent.transform.Find(path).GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>
        /// Taps the main wheel's spin button and waits until the wheel lands; returns the slot, or
        /// null when it did not spin.
        /// </summary>
        protected static PirateKings.WheelSegmentEconomy TapSpin()
        {
            Wheel wheel = UnityEngine.Object.FindObjectOfType<Wheel>();
            PirateKings.WheelSegmentEconomy landed = null;
            Action<PirateKings.WheelSegmentEconomy> onLanded = economy => landed = economy;
            // Subscribes before the click so that no landing is missed, and unsubscribes
            // afterwards so later spins do not write into this closure.
            wheel.OnFinishSpin += onLanded;
            Click(wheel, "spinButton");
            // The result of RunUntil is not checked, so landed stays null when nothing lands
            // within the bound.
            Engine.RunUntil(() => landed != null, 300);
            wheel.OnFinishSpin -= onLanded;
            return landed;
        }

        public void Dispose()
        {
            Server.Stop();
        }

        protected GdprPopupView AgreeToConsent()
        {
            GdprPopupView popup = null;
            // The "(Clone)" suffix picks the instantiated popup over any other GdprPopupView in
            // the scene; the assignment inside the lambda hands the found view out to popup.
            Assert.True(Engine.RunUntil(() => (popup = UnityEngine.Object.FindObjectsOfType<GdprPopupView>().FirstOrDefault(view => view.name.EndsWith("(Clone)"))) != null, 300));
            popup.transform.Find("agreeButton").GetComponent<Button>().onClick.Invoke();
            return popup;
        }

        protected void BootIntoMainScene()
        {
            AgreeToConsent();
            // Main loads only after consent, so this wait gets the larger bound of 600.
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Main", 600));
        }
    }
}
