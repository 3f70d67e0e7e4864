/*
 * Re-raises each side-menu state change of the serialized MainMenuController as this view's own
 * SideMenuStateChanged event, passing the state through unchanged. Removing before adding in Awake
 * keeps a single subscription.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using PirateKings.GUI.MainMenu;

namespace PirateKings.Framework.Views {
    public class MainMenuView : View {
        public event Action<MainMenuState> SideMenuStateChanged;

        [SerializeField]
        MainMenuController _mainMenuController;


        void Awake() {
            _mainMenuController.SideMenuStateChanged -= OnSideMenuStateChanged;
            _mainMenuController.SideMenuStateChanged += OnSideMenuStateChanged;
        }


        void OnSideMenuStateChanged(MainMenuState state) {
            SideMenuStateChanged.SafeInvoke(state);
        }
    }
}
