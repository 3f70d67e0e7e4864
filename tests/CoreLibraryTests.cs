/*
 * Boots the game against the test server and checks the core services it relies on. These are
 * analytics events and their delivery to a second GameServer set as the cloud analytics server,
 * the configuration manager, the query engine that reads members of scene objects, and the main
 * scene's root components. Console output is captured around a run so tests can match the log
 * lines the game writes. Tests that start a second server stop it in a finally block, and the dpi
 * test restores the dpi the same way.
 */
using System;
using System.IO;
using System.Linq;
using GameServerStandIn;
using I2.Loc;
using JaldeLia.TestingAutomation.Queries;
using MideRel;
using MideRel.Configuration.Data;
using MideRel.Configuration.Interfaces;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKings.Config;
using PirateKings.Framework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class CoreLibraryTests : GameTestBase
    {
        /// <summary>
        /// Resolves from the context of the scene's GameplayContextView, so it only works once the
        /// main scene has loaded.
        /// </summary>
        private static T GameplayInstance<T>()
        {
            return ((BaseMvcsContext)UnityEngine.Object.FindObjectOfType<GameplayContextView>().context).GetInstance<T>();
        }

        /// <summary>
        /// Swaps Console.Out for a synchronized StringWriter while run executes, since writes may
        /// come from other threads. The previous writer is restored in finally even if run throws,
        /// and the text is read before that.
        /// </summary>
        private static string CaptureLog(Action run)
        {
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(log));
            try
            {
                run();
                return log.ToString();
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        /// <summary>
        /// The deployment's settings, as the preloader will read them, with the cloud analytics
        /// server set to a second stand-in.
        /// </summary>
        private static GameServer SetCloudAnalyticsServer()
        {
            // The address is written into the ServersConfiguration of the loaded settings asset
            // before boot, so the game sends its analytics to this server; the caller owns it and
            // must stop it.
            var analytics = new GameServer();
            analytics.Start();
            Resources.Load<ConfigurationSettingsData>(ConfigurationSettingsData.RESOURCE_PATH)
                .GetConfigurable<ServersConfiguration>().CloudAnalyticsServer = analytics.BaseAddress;
            return analytics;
        }

        /// <summary>
        /// The member component is the queried type itself, so each match's members are read from
        /// that component.
        /// </summary>
        private static QueryResult[] QueryByType(string type, params string[] members)
        {
            return new QueryEngine().Query(new QueryRequest
            {
                QueryType = QueryType.ByType, QueryString = type, MemberComponentName = type, ReadMembers = members
            }).Results;
        }

        [Fact]
        public void TheStartsQuestsInSessionEventReachesEverySender()
        {
            // Boot and 60 further frames run inside the capture, so lines logged by sends after
            // login are included.
            string log = CaptureLog(() =>
            {
                BootIntoMainScene();
                Engine.RunFrames(60);
            });

            // Builds the expected fragment from the server's own quest list in its order; quests
            // q1 and q2, for example, give "quest_ids={q1,q2}", and every sender's line must carry
            // it.
            var quests = Server.FindPlayer(LoginResponseContainer.LoginResponse.Key).Quests.Select(quest => quest.QuestId);
            string questIds = "quest_ids={" + string.Join(",", quests) + "}";
            string[] lines = log.Split('\n');
            foreach (string sender in new[] { "SQS", "Mixpanel", "CloudFront" })
            {
                Assert.Contains(lines, line => line.Contains("[Analytics stand-in] " + sender + ": event Quests_In_Session") && line.Contains(questIds));
            }
            // Only the first sender's line is also checked for the player's public ID.
            Assert.Contains(lines, line => line.Contains("SQS: event Quests_In_Session") && line.Contains("user " + LoginResponseContainer.LoginResponse.PublicID));
        }

        [Fact]
        public void TheConfigurationManagerGivesTheDeploymentsConfigurablesAndTheConsentAskedIsItsVersion()
        {
            BootIntoMainScene();
            var configuration = GameplayInstance<IConfigurationManager>();
            var gameConfig = JellyServiceLocator.GameConfig;

            // Both configurables must agree with the values JellyServiceLocator.GameConfig holds.
            var servers = configuration.GetConfiguration<ServersConfiguration>();
            var keys = configuration.GetConfiguration<KeysConfiguration>();

            Assert.NotNull(servers);
            Assert.Equal(servers.ServerAddress, gameConfig.PirateKingsServerAddress);
            Assert.Equal(keys.GDPRComplianceVersion, gameConfig.GdprComplianceVersion);
            // The consent version is also stored in PlayerPrefs under GdprComplianceVersion, and
            // both the typed and the Type-based lookups must return the same instance.
            Assert.Equal(keys.GDPRComplianceVersion, PlayerPrefs.GetString("GdprComplianceVersion"));
            Assert.Same(servers, configuration.GetConfiguration(typeof(ServersConfiguration)));
        }

        [Fact]
        public void OnlyConfigurableTypesAreLookedUp()
        {
            BootIntoMainScene();
            var configuration = GameplayInstance<IConfigurationManager>();

            // A type that is not a configurable, and null, give null rather than an exception.
            Assert.Null(configuration.GetConfiguration(typeof(string)));
            Assert.Null(configuration.GetConfiguration(null));
        }

        [Fact]
        public void AQueryByTypeReadsTheConsentPopupsVersion()
        {
            // No boot here: the consent popup is cloned during the preloader, so the test waits up
            // to 300 frames for the clone.
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectsOfType<GdprPopupView>().Any(view => view.name.EndsWith("(Clone)")), 300));

            // The scene template is left out by keeping only the result whose short name ends in
            // "(Clone)"; its full path must lie under the preloader view.
            QueryResult popup = QueryByType("GdprPopupView", "_complianceVersion").Single(result => result.ShortName.EndsWith("(Clone)"));

            Assert.Equal(JellyServiceLocator.GameConfig.GdprComplianceVersion, popup.Members["_complianceVersion"]);
            Assert.Contains("PreloaderView", popup.FullName);
        }

        [Fact]
        public void AMemberOfAComponentTheObjectLacksReadsNull()
        {
            BootIntoMainScene();

            // The object is found by short name but read through a component it does not have, so
            // the member comes back null instead of failing the query.
            QueryResult manager = new QueryEngine().Query(new QueryRequest
            {
                QueryType = QueryType.ByShorName, QueryString = "GUIManager", MemberComponentName = "GameManager", ReadMembers = new[] { "Spins" }
            }).Results.Single();

            Assert.Null(manager.Members["Spins"]);
        }

        [Fact]
        public void TheSimpleTextPopupQueryReportsTheShownMessageUntilThePopupCloses()
        {
            BootIntoMainScene();
            var query = new QueryRequest { QueryType = QueryType.Extended, QueryString = "SimpleTextPopup" };

            GUIManager.Instance.ShowSimpleTextPopup(SimpleTextPopup.MessageTextType.ServerError);
            Engine.Step();
            // The result holds the values read at this moment, so it can still be checked after
            // the popup closes itself within 120 frames.
            QueryResult shown = new QueryEngine().Query(query).Results.Single();
            Assert.True(Engine.RunUntil(() => !GUIManager.Instance.SimpleTextPopup.IsOpen, 120));

            Assert.Equal("True", shown.Members["IsOpen"]);
            Assert.Equal(LocalizationManager.GetTranslation("SimpleTextPopup/ServerError"), shown.Members["Text"]);
            // Once the popup is closed the handler finds nothing, and an unknown Extended handler
            // name throws ArgumentException.
            Assert.Empty(new QueryEngine().Query(query).Results);
            Assert.Throws<ArgumentException>(() => new QueryEngine().Query(new QueryRequest { QueryType = QueryType.Extended, QueryString = "NoSuchHandler" }));
        }

        [Fact]
        public void TheStartUpFunnelReachesTheCloudAnalyticsServerSetInTheSettings()
        {
            GameServer analytics = SetCloudAnalyticsServer();
            try
            {
                BootIntoMainScene();

                // Waits for six requests, then runs 30 more frames to show that no seventh
                // arrives.
                Assert.True(Engine.RunUntil(() => analytics.RequestCount == 6, 300));
                Engine.RunFrames(30);
                Assert.Equal(6, analytics.RequestCount);
            }
            finally
            {
                analytics.Stop();
            }
        }

        [Fact]
        public void InADevelopmentBuildTheEventNamedToCrashIsNotSentAndTheNameIsCleared()
        {
            GameServer analytics = SetCloudAnalyticsServer();
            // The named event is not sent and a crash is requested in its place, so one request
            // fewer reaches the server; the game then clears the name.
            SaveManager.CloudAnalyticsEventNameToCrash = "login_complete";
            try
            {
                string log = CaptureLog(BootIntoMainScene);

                Assert.True(Engine.RunUntil(() => analytics.RequestCount == 5, 300));
                Engine.RunFrames(30);
                Assert.Equal(5, analytics.RequestCount);
                Assert.Contains("Crashlytics: crash requested", log);
                Assert.Equal(string.Empty, SaveManager.CloudAnalyticsEventNameToCrash);
            }
            finally
            {
                analytics.Stop();
            }
        }

        [Fact]
        public void TheMainScenesRootComponentsRunInADevelopmentBuild()
        {
            // The dpi is shared static state, so it is set before boot and put back in finally;
            // the drag threshold asserted below is the value the game derives at this dpi.
            Screen.dpi = 630f;
            try
            {
                BootIntoMainScene();
                Transform rotating = UnityEngine.Object.FindObjectOfType<AutoRotate>().transform;
                Quaternion before = rotating.rotation;

                Engine.RunFrames(10);

                // Ten frames must turn the AutoRotate transform by a nonzero angle, and the engine
                // must have recorded no exceptions.
                Assert.True(Quaternion.Angle(before, rotating.rotation) > 0f);
                Assert.Equal(15, UnityEngine.Object.FindObjectOfType<EventSystem>().pixelDragThreshold);
                Assert.True(UnityEngine.Object.FindObjectOfType<TimeCheatColliders>() != null);
                Assert.False(UnityEngine.Object.FindObjectOfType<FastSpinIndicatorEffect>().IsVisible);
                Assert.Empty(Engine.Exceptions);
            }
            finally
            {
                Screen.dpi = 420f;
            }
        }
    }
}
