/*
 * Removes the offerwall side-menu button on start when the login response's offerwall feature flag
 * is off.
 */
using UnityEngine;

namespace PirateKings.Framework.Views.FirstMenuPage.SideMenu
{
    public class MenuOfferwallButtonView : MonoBehaviour
    {
        void Start()
        {
            if (!LoginResponseContainer.LoginResponse.Variables.offerwall_featureflag)
                Destroy(gameObject);
        }
    }
}
