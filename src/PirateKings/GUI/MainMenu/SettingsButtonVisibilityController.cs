/*
 * On platforms other than web and desktop, removes its GameObject when the login response enables
 * game sharing.
 */
using PirateKings.Managers.Helpers;
using UnityEngine;

namespace PirateKings.GUI.MainMenu
{
    public class SettingsButtonVisibilityController : MonoBehaviour
    {
        void Awake()
        {
            if (RuntimePlatformHelper.IsWeb || RuntimePlatformHelper.IsDesktop)
                return;
            // The login response must already be loaded when this Awake runs.
            var shareEnabled = LoginResponseContainer.LoginResponse.Variables.share_game_enabled;
            if (shareEnabled)
                Destroy(gameObject);
        }
    }
}
