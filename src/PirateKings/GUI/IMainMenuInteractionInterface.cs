/*
 * Lets other code drive and query the main and side menus: open-state flags, drag slide progress,
 * page switching, and player name, stars and cash. SideMenuSlideValueChanged reports slide
 * progress, and MainMenuState events report state changes. WaitDraggableSlideOpen and
 * WaitDraggableSlideClose are enumerators that a coroutine can yield.
 */
using System.Collections;
using PirateKings.GUI.MainMenu;
using PirateKings.GUI.Side_Menus;

namespace PirateKings.GUI
{
    public interface IMainMenuInteractionInterface
    {
        event System.Action<float> SideMenuSlideValueChanged;

        event System.Action<MainMenuState> SideMenuStateChanged;
        event System.Action<MainMenuState> SecondPageOpened;


        bool IsMenuOpened { get; }
        bool IsSideMenuOpen { get; }
        bool IsLeftMenuOpen { get; }

        bool IsTabVisible { get; }

        float CurrentDraggableSlideProgress { get; }

        float DragSlideTime { get; }

        bool IsDraggableUiOpen { get; }
        bool IsProfileActive { get; }
        bool IsActiveSelf { get; }
        string SelectedAvatarId { get; }

        #region METHODS

        void SetActive(bool isActive);

        void SwitchToEditProfile();

        void SwitchToSettings();

        void EnableOpenButtonColliders(bool isEnabled, float delay = 0);

        IEnumerator WaitDraggableSlideOpen();

        IEnumerator WaitDraggableSlideClose();

        void SetPlayerName(string playerName);
        void UpdateStarsAmount(int starsAmount);
        void UpdatePlayerCash(long cashAmount);
        void Close();
        void OpenQuestsMenu();
        /// <summary>
        /// Defaults are taken from this declaration at the call site: menuType is All and
        /// sendClosedEvent is true. HideSideMenuTab also defaults to All.
        /// </summary>
        void ShowSideMenuTab(SideMenuType menuType = SideMenuType.All, bool sendClosedEvent = true);
        void HideSideMenuTab(bool animate, SideMenuType menuType = SideMenuType.All);

        #endregion
    }
}
