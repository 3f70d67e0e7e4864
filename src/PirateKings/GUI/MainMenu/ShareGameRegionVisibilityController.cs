/*
 * Keeps its GameObject only off web and desktop, and only when the login response enables game
 * sharing.
 */
using PirateKings.Managers.Helpers;
using UnityEngine;

namespace PirateKings.GUI.MainMenu
{
    public class ShareGameRegionVisibilityController : MonoBehaviour
    {
        void Awake()
        {
            if (RuntimePlatformHelper.IsWeb || RuntimePlatformHelper.IsDesktop)
                Destroy(gameObject);
            // Destroy is deferred, so this still runs on web and desktop.
            var shareEnabled = LoginResponseContainer.LoginResponse.Variables.share_game_enabled;
            if (!shareEnabled)
                Destroy(gameObject);
        }
    }
}
