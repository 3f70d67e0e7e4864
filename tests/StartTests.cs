using System;
using System.IO;
using System.Linq;
using Example;
using GameServerStandIn;
using MideRel;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKings.Utils;
using PirateKingsConfigurationEditor;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class StartTests : IDisposable
    {
        private readonly GameServer _server = new GameServer();

        public StartTests()
        {
            Engine.Reset();
            Context.firstContext = null;
            LoginResponseContainer.LoginResponse = null;
            Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            _server.Start();
            PirateKingsClientMasterConfiguration.Instance.PirateKingsServerBaseAddress = _server.BaseAddress;
            GameScenes.Register();
            SceneManager.LoadScene(0);
        }

        public void Dispose()
        {
            _server.Stop();
        }

        private GdprPopupView AgreeToConsent()
        {
            GdprPopupView popup = null;
            Assert.True(Engine.RunUntil(() => (popup = UnityEngine.Object.FindObjectsOfType<GdprPopupView>().FirstOrDefault(view => view.name.EndsWith("(Clone)"))) != null, 300));
            popup.transform.Find("agreeButton").GetComponent<Button>().onClick.Invoke();
            return popup;
        }

        private void BootIntoMainScene()
        {
            AgreeToConsent();
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Main", 600));
        }

        [Fact]
        public void BootsThroughConsentAndLoginIntoTheMainScene()
        {
            BootIntoMainScene();

            var response = LoginResponseContainer.LoginResponse;
            Assert.NotNull(_server.FindPlayer(response.Key));
            Assert.True(LoginResponseContainer.HasVariables);
            Assert.Equal(_server.FindPlayer(response.Key).Cash, JellyServiceLocator.CkmClient.LatestPlayerImage.Cash);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ARefusedConsentIsRetriedThenShowsTheErrorMessage()
        {
            _server.Refuse = true;
            var popup = AgreeToConsent();

            Assert.True(Engine.RunUntil(() => popup.transform.Find("errorMessageText").gameObject.activeSelf, 600));
            Assert.Equal(3, _server.RequestCount);
            Assert.Null(LoginResponseContainer.LoginResponse);
            Assert.Equal("Preloader", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ServerErrorCodesAreClassified()
        {
            BootIntoMainScene();
            var client = JellyServiceLocator.CkmClient;
            ServerResponseResult? wrongMission = null, desync = null;

            client.GetMissionData("no-such-mission", response => wrongMission = ServerResponseHandler.GetResult(response));
            client.UpgradeIslandItem(_server.FindPlayer(LoginResponseContainer.LoginResponse.Key).MissionId, 0, IslandItemType.Ships, 99, response => desync = ServerResponseHandler.GetResult(response));
            Engine.RunUntil(() => wrongMission != null && desync != null, 300);

            Assert.Equal(ServerResponseResult.InvalidResponse, wrongMission);
            Assert.Equal(ServerResponseResult.Desync, desync);
        }
    }
}
