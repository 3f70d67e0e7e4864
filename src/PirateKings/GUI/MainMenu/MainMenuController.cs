/*
 * Open and Close drive a single slide coroutine that moves CurrentDraggableSlideProgress between 0
 * and 1, raising SideMenuSlideValueChanged every frame. Every state change goes through SetState,
 * which raises SideMenuStateChanged. Opening activates the side menu before sliding. Closing
 * deactivates the side menu, the quests menu and both second pages only once the slide reaches
 * zero. Tab visibility is separate from the menu state: hiding the tabs while closed reports
 * TabHidden, which IsMenuOpened counts as closed.
 */
using System;
using System.Collections;
using MideRel;
using MideRel.Extensions;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Signals.ShareGame;
using PirateKings.GUI.Side_Menus;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.GUI.MainMenu
{
    /// <summary>
    /// The main menu's side menus: the main side menu slides open from its tab over DragSlideTime
    /// and back, reporting its slide progress and state; its second pages are the player's profile
    /// and the settings; the quests menu opens on the other side. The share button shares the game.
    /// </summary>
    public class MainMenuController : MonoBehaviour, IMainMenuInteractionInterface
    {
        [SerializeField] private Button _openButton;
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _shareButton;
        [SerializeField] private GameObject _sideMenu;
        [SerializeField] private GameObject _sideMenuTab;
        [SerializeField] private GameObject _questsMenu;
        [SerializeField] private GameObject _questsMenuTab;
        [SerializeField] private GameObject _profilePage;
        [SerializeField] private GameObject _settingsPage;
        [SerializeField] private TextMeshProUGUI _playerNameText;
        [SerializeField] private TextMeshProUGUI _starsText;
        [SerializeField] private TextMeshProUGUI _cashText;
        /// <summary>
        /// Seconds for a full slide, also exposed as DragSlideTime; zero or less skips the loop in
        /// SlideTo, so the progress jumps straight to its target.
        /// </summary>
        [SerializeField] private float _dragSlideTime = 0.3f;

        /// <summary>
        /// IsMenuOpened reads this, so BeginClose, SideMenuOpened and the second-page states all
        /// count as open.
        /// </summary>
        private MainMenuState _state = MainMenuState.Closed;
        /// <summary>
        /// The running slide coroutine, or null; kept so that a new slide can stop the one in
        /// progress.
        /// </summary>
        private Coroutine _slide;

        public event Action<float> SideMenuSlideValueChanged;
        public event Action<MainMenuState> SideMenuStateChanged;
        public event Action<MainMenuState> SecondPageOpened;

        public bool IsMenuOpened
        {
            // TabHidden counts as closed, so Open still works after the tab has been hidden.
            get { return _state != MainMenuState.Closed && _state != MainMenuState.TabHidden; }
        }

        public bool IsSideMenuOpen
        {
            get { return _sideMenu.activeSelf; }
        }

        public bool IsLeftMenuOpen
        {
            get { return _questsMenu.activeSelf; }
        }

        public bool IsTabVisible
        {
            get { return _sideMenuTab.activeSelf; }
        }

        /// <summary>
        /// 0 is fully closed and 1 fully open; a slide that starts mid-way starts from the current
        /// value rather than from an end.
        /// </summary>
        public float CurrentDraggableSlideProgress { get; private set; }

        public float DragSlideTime
        {
            get { return _dragSlideTime; }
        }

        public bool IsDraggableUiOpen
        {
            // Because the first frame of a slide uses its start value, an opening slide turns this
            // true only on its second frame; a closing slide keeps it true until its last frame.
            get { return CurrentDraggableSlideProgress > 0f; }
        }

        public bool IsProfileActive
        {
            get { return _profilePage.activeSelf; }
        }

        public bool IsActiveSelf
        {
            get { return gameObject.activeSelf; }
        }

        public string SelectedAvatarId
        {
            get { return GameManager.Instance.PlayerMetadata.PirateAvatar; }
        }

        private void Awake()
        {
            _openButton.onClick.AddListener(Open);
            _closeButton.onClick.AddListener(Close);
            _shareButton.onClick.AddListener(OnShareButtonClicked);
            // Everything starts hidden; Open and OpenQuestsMenu activate these, and only the end
            // of Close deactivates them.
            _sideMenu.SetActive(false);
            _questsMenu.SetActive(false);
            _profilePage.SetActive(false);
            _settingsPage.SetActive(false);
        }

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Opens the side menu: SideMenuOpened is reported as the slide starts.
        /// </summary>
        public void Open()
        {
            // Ignored while already open or closing (BeginClose counts as open), so a second tap
            // does not restart the slide.
            if (IsMenuOpened)
            {
                return;
            }

            _sideMenu.SetActive(true);
            SetState(MainMenuState.SideMenuOpened);
            Slide(1f, null);
        }

        /// <summary>
        /// Closes whatever is open: BeginClose as the slide starts, Closed once it ends.
        /// </summary>
        public void Close()
        {
            // Also ignored while already closed or while the tab is hidden.
            if (!IsMenuOpened)
            {
                return;
            }

            SetState(MainMenuState.BeginClose);
            Slide(0f, () =>
            {
                _sideMenu.SetActive(false);
                _questsMenu.SetActive(false);
                _profilePage.SetActive(false);
                _settingsPage.SetActive(false);
                SetState(MainMenuState.Closed);
            });
        }

        public void SwitchToEditProfile()
        {
            OpenSecondPage(_profilePage, MainMenuState.MyPirateAvatarsOpened);
        }

        public void SwitchToSettings()
        {
            OpenSecondPage(_settingsPage, MainMenuState.SettingsOpened);
        }

        public void OpenQuestsMenu()
        {
            // The quests menu is activated even when the menu is already open; in that case there
            // is no new slide and no state event.
            _questsMenu.SetActive(true);
            if (!IsMenuOpened)
            {
                SetState(MainMenuState.SideMenuOpened);
                Slide(1f, null);
            }
        }

        public void EnableOpenButtonColliders(bool isEnabled, float delay = 0)
        {
            // The delay is used only when it is positive and this component is active and enabled,
            // since Unity cannot start a coroutine on an inactive object; otherwise the change is
            // immediate and the delay is ignored.
            if (delay > 0f && isActiveAndEnabled)
            {
                StartCoroutine(SetOpenButtonsInteractable(isEnabled, delay));
            }
            else
            {
                _openButton.interactable = isEnabled;
            }
        }

        public IEnumerator WaitDraggableSlideOpen()
        {
            // Ends on the frame the progress reaches 1; SlideTo sets the exact target at its end,
            // so the comparison can be met.
            while (CurrentDraggableSlideProgress < 1f)
            {
                yield return null;
            }
        }

        public IEnumerator WaitDraggableSlideClose()
        {
            while (CurrentDraggableSlideProgress > 0f)
            {
                yield return null;
            }
        }

        public void SetPlayerName(string playerName)
        {
            _playerNameText.text = playerName;
        }

        public void UpdateStarsAmount(int starsAmount)
        {
            // "N0" adds group separators and no decimals, e.g. 1234567 shows as 1,234,567 under an
            // English culture.
            _starsText.text = starsAmount.ToString("N0");
        }

        public void UpdatePlayerCash(long cashAmount)
        {
            _cashText.text = cashAmount.ToString("N0");
        }

        /// <summary>
        /// Shows the tab again; with sendClosedEvent, listeners hear Closed.
        /// </summary>
        public void ShowSideMenuTab(SideMenuType menuType = SideMenuType.All, bool sendClosedEvent = true)
        {
            SetTabsActive(menuType, true);
            if (sendClosedEvent)
            {
                // Overwrites the state with Closed whatever it was, so IsMenuOpened reads false
                // afterwards.
                SetState(MainMenuState.Closed);
            }
        }

        public void HideSideMenuTab(bool animate, SideMenuType menuType = SideMenuType.All)
        {
            SetTabsActive(menuType, false);
            // TabHidden is reported only while closed; an open menu keeps its state and still
            // closes normally.
            if (!IsMenuOpened)
            {
                SetState(MainMenuState.TabHidden);
            }
        }

        private void OpenSecondPage(GameObject page, MainMenuState state)
        {
            // Exactly one second page is active afterwards. SideMenuStateChanged is raised before
            // SecondPageOpened.
            _profilePage.SetActive(page == _profilePage);
            _settingsPage.SetActive(page == _settingsPage);
            SetState(state);
            SecondPageOpened.SafeInvoke(state);
        }

        private void SetTabsActive(SideMenuType menuType, bool isActive)
        {
            // All touches both tabs, Quests only the quests tab and MainMenu only the side tab.
            if (menuType != SideMenuType.Quests)
            {
                _sideMenuTab.SetActive(isActive);
            }

            if (menuType != SideMenuType.MainMenu)
            {
                _questsMenuTab.SetActive(isActive);
            }
        }

        private void SetState(MainMenuState state)
        {
            _state = state;
            SideMenuStateChanged.SafeInvoke(state);
        }

        private void Slide(float target, Action onEnd)
        {
            if (_slide != null)
            {
                StopCoroutine(_slide);
            }

            _slide = StartCoroutine(SlideTo(target, onEnd));
        }

        private IEnumerator SlideTo(float target, Action onEnd)
        {
            float from = CurrentDraggableSlideProgress;
            // t counts elapsed seconds and the progress moves linearly. Example: from 0 to 1 over
            // 0.3 s at 60 fps gives about 18 frames, each about 0.056 apart.
            for (float t = 0f; t < _dragSlideTime; t += Time.deltaTime)
            {
                SetSlideProgress(Mathf.Lerp(from, target, t / _dragSlideTime));
                yield return null;
            }

            // The exact target is set because t rarely lands on _dragSlideTime. The handle is
            // cleared before onEnd, so a slide started from the callback keeps its own handle.
            SetSlideProgress(target);
            _slide = null;
            onEnd.SafeInvoke();
        }

        private void SetSlideProgress(float progress)
        {
            CurrentDraggableSlideProgress = progress;
            SideMenuSlideValueChanged.SafeInvoke(progress);
        }

        private IEnumerator SetOpenButtonsInteractable(bool isEnabled, float delay)
        {
            yield return new WaitForSeconds(delay);
            _openButton.interactable = isEnabled;
        }

        private void OnShareButtonClicked()
        {
            // The signal is fetched from the gameplay context on each click and tagged with the
            // main-menu origin before it is dispatched.
            ShareGameSignal shareGameSignal = JellyServiceLocator.GameplayContext.GetInstance<ShareGameSignal>();
            shareGameSignal.ShareGameEvent = ShareGameEvent.MainMenuClick;
            shareGameSignal.Dispatch();
        }
    }
}
