using System;
using System.IO;
using System.Linq;
using GameServerStandIn;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKingsConfigurationEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host's part: starts the game server's stand-in, registers the scenes, loads scene 0 and
    /// runs frames until the game quits or the frame limit passes. "--refuse" makes the server
    /// answer every request with an error; "--no-server" leaves it down. When the consent popup
    /// shows, the player agrees.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var server = new GameServer();
            server.Start();
            server.Refuse = args.Contains("--refuse");
            if (args.Contains("--no-server"))
            {
                server.Stop();
            }

            Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid().ToString("N"));
            PirateKingsClientMasterConfiguration.Instance.PirateKingsServerBaseAddress = server.BaseAddress;
            PirateKingsClientMasterConfiguration.Instance.CollectionsBundlesAddress = server.BaseAddress + "/bundles";
            GameScenes.Register();
            SceneManager.sceneLoaded += (scene, mode) => Debug.Log("Scene loaded: " + scene.name);
            SceneManager.LoadScene(0);

            bool agreed = false;
            for (int frame = 0; frame < 900 && !Engine.QuitRequested; frame++)
            {
                Engine.Step();
                var popup = UnityEngine.Object.FindObjectsOfType<GdprPopupView>().FirstOrDefault(view => view.name.EndsWith("(Clone)"));
                if (!agreed && popup != null)
                {
                    agreed = true;
                    Debug.Log("[Player] agrees to the consent popup");
                    popup.transform.Find("agreeButton").GetComponent<Button>().onClick.Invoke();
                }
            }

            Debug.Log("Active scene: " + SceneManager.GetActiveScene().name + ", engine exceptions: " + Engine.Exceptions.Count);
            server.Stop();
            return Engine.Exceptions.Count == 0 ? 0 : 1;
        }
    }
}
