/*
 * Drives the game's start against the test server: the boot through consent and login into the
 * main scene, analytics on start, refused requests at consent and at login, and the sorting of
 * server errors. Two tests send Console output to a StringWriter and search it for log lines.
 * Server flags set before a start decide whether its requests are refused.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using MideRel;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKings.Utils;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTestBase
    {
        [Fact]
        public void BootsThroughConsentAndLoginIntoTheMainScene()
        {
            BootIntoMainScene();

            var response = LoginResponseContainer.LoginResponse;
            Assert.NotNull(Server.FindPlayer(response.Key));
            Assert.True(LoginResponseContainer.HasVariables);
            Assert.Equal(Server.FindPlayer(response.Key).Cash, JellyServiceLocator.CkmClient.LatestPlayerImage.Cash);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheStartSendsTheAttributionToAnalyticsOnce()
        {
            var log = new StringWriter();
            TextWriter stdout = Console.Out;
            // Console is redirected to capture log lines. The finally puts it back even if the
            // boot throws, so later tests still write to the real output.
            Console.SetOut(log);
            try
            {
                BootIntoMainScene();
            }
            finally
            {
                Console.SetOut(stdout);
            }

            // Exactly one match, so a second attribution event during the same boot fails the
            // test.
            Assert.Single(Regex.Matches(log.ToString(), "Firebase: event Player_Attribution"));
        }

        [Fact]
        public void ARefusedConsentIsRetriedThenShowsTheErrorMessage()
        {
            // Refuse is set before the start, so the consent request itself is refused.
            Server.Refuse = true;
            var popup = AgreeToConsent();

            Assert.True(Engine.RunUntil(() => popup.transform.Find("errorMessageText").gameObject.activeSelf, 600));
            // Three requests in all come before the error text shows, and the game stays in the
            // preloader with no login response.
            Assert.Equal(3, Server.RequestCount);
            Assert.Null(LoginResponseContainer.LoginResponse);
            Assert.Equal("Preloader", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void OnTheNextStartTheConsentIsNotAskedAgainAndAFailedLoginStaysInThePreloader()
        {
            BootIntoMainScene();
            // Set after a full boot, so only the second start meets refused requests.
            Server.Refuse = true;
            StartTheGame();

            Engine.RunFrames(300);

            // Unity names instantiated copies with a "(Clone)" suffix, so no instantiated consent
            // popup may exist after the second start.
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<GdprPopupView>(), view => view.name.EndsWith("(Clone)"));
            Assert.Equal("Preloader", SceneManager.GetActiveScene().name);
            Assert.Null(LoginResponseContainer.LoginResponse);
        }

        [Fact]
        public void ServerErrorCodesAreClassified()
        {
            BootIntoMainScene();
            var client = JellyServiceLocator.CkmClient;
            ServerResponseResult? wrongMission = null, desync = null;

            // An unknown mission id is expected to be classed as InvalidResponse.
            client.GetMissionData("no-such-mission", response => wrongMission = ServerResponseHandler.GetResult(response));
            // The upgrade is for the player's own mission, but the server's record does not match
            // its arguments, so it is expected to be classed as Desync.
            client.UpgradeIslandItem(Server.FindPlayer(LoginResponseContainer.LoginResponse.Key).MissionId, 0, IslandItemType.Ships, 99, response => desync = ServerResponseHandler.GetResult(response));
            // The wait's result is not asserted; if it times out, a result stays null and the
            // Equal checks below fail.
            Engine.RunUntil(() => wrongMission != null && desync != null, 300);

            Assert.Equal(ServerResponseResult.InvalidResponse, wrongMission);
            Assert.Equal(ServerResponseResult.Desync, desync);
        }
    }
}
