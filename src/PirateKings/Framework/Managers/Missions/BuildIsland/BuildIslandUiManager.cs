/*
 * Drives the UI over the build-island target: cash display, progress bar and text, goal text, an
 * out-of-cash popup and a back button. The scene controller fills it once at start, then updates
 * it, locks or unlocks input and listens to BackButtonClicked. All changes take effect at once;
 * SetProgressBar returns a promise that is already resolved.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Managers.Missions.BuildIsland
{
    /// <summary>
    /// The UI over the build-island target: the player's cash, the progress toward the goal, the
    /// goal's text, the out-of-cash popup and the back button.
    /// </summary>
    public class BuildIslandUiManager : MonoBehaviour, IBuildIslandUiManager
    {
        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private Button _backButton;
        [SerializeField] private CashDisplayer _cashDisplayer;
        [SerializeField] private Image _progressFill;
        [SerializeField] private TextMeshProUGUI _progressText;
        [SerializeField] private TextMeshProUGUI _goalText;
        [SerializeField] private GameObject _outOfCashPopup;

        public event Action BackButtonClicked;

        private void Awake()
        {
            // The button only raises the event; what leaving does is up to the listener.
            _backButton.onClick.AddListener(() => BackButtonClicked.SafeInvoke());
        }

        public void InitCashBar(long cashAmount)
        {
            // Shows the amount the same way UpdateCashBar does.
            _cashDisplayer.DisplayCash(cashAmount);
        }

        public void UpdateCashBar(long cashAmount)
        {
            _cashDisplayer.DisplayCash(cashAmount);
        }

        public void LockInput()
        {
            // Turning off the canvas group's interactable blocks every control under it, the back
            // button too, until UnlockInput.
            _canvasGroup.interactable = false;
        }

        public void UnlockInput()
        {
            _canvasGroup.interactable = true;
        }

        public void InitProgressBar(int current, int maximum)
        {
            // A zero or negative maximum gives an empty fill instead of a division by zero. With 3
            // of 10 the fill is 0.3 and the text reads "3/10". The text shows the numbers as
            // given, even when current is over maximum.
            _progressFill.fillAmount = maximum > 0 ? (float)current / maximum : 0f;
            _progressText.text = current + "/" + maximum;
        }

        public IPromise SetProgressBar(int current, int maximum)
        {
            InitProgressBar(current, maximum);
            // The bar is set at once, so the returned promise is already resolved.
            return Promise.Resolved();
        }

        public void InitGoalText(string text)
        {
            _goalText.text = text;
        }

        public void ShowOutOfCashPopup()
        {
            // The popup is only shown here; nothing in this class hides it again.
            _outOfCashPopup.SetActive(true);
        }
    }
}
