/*
 * Drives the overlay of the bomb strike target screen and raises events back: BackButtonClicked
 * from the back button and HealthBarButtonClicked with an item's id when its health bar is
 * pressed. Health bars are kept in a dictionary keyed by item id. Each is placed by anchoring it
 * at its item's viewport position under the target camera, and removing one hides it before
 * destroying it. Other calls set the bomb count, the progress bar and text, the goal text,
 * short-lived damage numbers and a timed out-of-bombs message.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Managers.Missions
{
    /// <summary>
    /// The UI over a bomb strike mission target: a health bar above each item, keyed by item id, whose
    /// press asks for a hit; the bombs left, the progress toward the goal, damage numbers, the
    /// out-of-bombs message and the back button.
    /// </summary>
    public class BombStrikeTargetUiManager : MonoBehaviour
    {
        /// <summary>
        /// Seconds a damage number stays up before it is destroyed.
        /// </summary>
        private const float DAMAGE_AMOUNT_SHOW_TIME = 1.5f;
        /// <summary>
        /// Seconds the out-of-bombs message stays up after the latest call to show it.
        /// </summary>
        private const float OUT_OF_BOMBS_MESSAGE_SHOW_TIME = 2f;

        [SerializeField] private BsTargetHealthBarView _healthBarPrefab;
        [SerializeField] private RectTransform _healthBarsRoot;
        [SerializeField] private Camera _targetCamera;
        [SerializeField] private Button _backButton;
        [SerializeField] private TextMeshProUGUI _bombsAmountText;
        [SerializeField] private Image _progressFill;
        [SerializeField] private TextMeshProUGUI _progressText;
        [SerializeField] private TextMeshProUGUI _targetGoalText;
        [SerializeField] private BombStrikeDamageAmountView _damageAmountPrefab;
        [SerializeField] private GameObject _outOfBombsMessage;

        /// <summary>
        /// One bar per item id; initializing the same id again overwrites the entry.
        /// </summary>
        private readonly Dictionary<string, BsTargetHealthBarView> _healthBars = new Dictionary<string, BsTargetHealthBarView>();

        public event Action BackButtonClicked;
        public event Action<string> HealthBarButtonClicked;

        private void Awake()
        {
            _backButton.onClick.AddListener(() => BackButtonClicked.SafeInvoke());
        }

        #region Health bars

        public void InitializeItemHealthBar(Vector3 pivotInWorldSpace, string itemId, float normalizedHealth)
        {
            // The bar is created under the shared root, tagged with its item id so a press reports
            // that id, filled to the given 0..1 health and anchored over the world point.
            var healthBar = Instantiate(_healthBarPrefab, _healthBarsRoot, false);
            healthBar.SetHealthBarItemID(itemId);
            healthBar.SetFillHealthBar(normalizedHealth);
            // OnHealthBarPressed forwards the id as HealthBarButtonClicked.
            healthBar.ButtonPressed += OnHealthBarPressed;
            PositionOverWorldPoint(healthBar.gameObject, pivotInWorldSpace);
            _healthBars[itemId] = healthBar;
        }

        /// <summary>
        /// An item without a bar resolves at once.
        /// </summary>
        public IPromise UpdateItemHealthBar(string itemId, float normalizedHealth)
        {
            BsTargetHealthBarView healthBar;
            // For a known item the returned promise is the bar's own health animation.
            return _healthBars.TryGetValue(itemId, out healthBar) ? healthBar.PlayUpdateHealthAnimation(normalizedHealth) : Promise.Resolved();
        }

        /// <summary>
        /// The bar hides, then is destroyed.
        /// </summary>
        public IPromise DestroyHealthBar(string itemId)
        {
            BsTargetHealthBarView healthBar;
            if (!_healthBars.TryGetValue(itemId, out healthBar))
            {
                return Promise.Resolved();
            }

            // The entry and the press subscription go before the hide starts, so during the
            // animation the bar can't be pressed or updated; the promise resolves after the
            // GameObject is destroyed.
            _healthBars.Remove(itemId);
            healthBar.ButtonPressed -= OnHealthBarPressed;
            return healthBar.HideHealthBar().Then(() => Destroy(healthBar.gameObject));
        }

        public void EnableAllHealthBars()
        {
            // No key is null, so passing null enables every bar.
            EnableAllHealthBarsButOne(null);
        }

        public void EnableAllHealthBarsButOne(string itemId)
        {
            foreach (var healthBar in _healthBars)
            {
                // Keys are compared by string value.
                if (healthBar.Key != itemId)
                {
                    healthBar.Value.EnableHealthBar();
                }
            }
        }

        public void DisableAllHealthBarsButOne(string itemId)
        {
            foreach (var healthBar in _healthBars)
            {
                if (healthBar.Key != itemId)
                {
                    // Each other bar stops taking presses and shows as disabled; the excluded bar
                    // is left as it was.
                    healthBar.Value.SetButtonInteractableState(false);
                    healthBar.Value.SetHealthBarDisabled();
                }
            }
        }

        public void HideAllHealthBars()
        {
            foreach (var healthBar in _healthBars.Values)
            {
                // The hide promises are not waited on, and the bars stay in the dictionary.
                healthBar.HideHealthBar();
            }
        }

        private void OnHealthBarPressed(string itemId)
        {
            HealthBarButtonClicked.SafeInvoke(itemId);
        }

        #endregion

        public void UpdateBombBalance(int bombsAmount)
        {
            _bombsAmountText.text = bombsAmount.ToString();
        }

        public IPromise SetProgress(int currentValue, int goalValue)
        {
            // Example: 3 of 12 gives a fill of 0.25 and the text 3/12; a goal of 0 or less empties
            // the fill. The promise resolves at once.
            _progressFill.fillAmount = goalValue > 0 ? (float)currentValue / goalValue : 0f;
            _progressText.text = currentValue + "/" + goalValue;
            return Promise.Resolved();
        }

        public void SetupSummarizedTargetGoal(string targetGoal)
        {
            _targetGoalText.text = targetGoal;
        }

        public void DisplayDamageAmount(int damageAmount, Vector3 hitPositionInWorldSpace)
        {
            // Each damage number is a new instance under the health bar root, placed over the hit
            // point and destroyed after DAMAGE_AMOUNT_SHOW_TIME seconds.
            var damageAmountView = Instantiate(_damageAmountPrefab, _healthBarsRoot, false);
            damageAmountView.SetText(damageAmount);
            PositionOverWorldPoint(damageAmountView.gameObject, hitPositionInWorldSpace);
            Destroy(damageAmountView.gameObject, DAMAGE_AMOUNT_SHOW_TIME);
        }

        public void DisableBackButton()
        {
            _backButton.interactable = false;
        }

        public void ShowOutOfBombsMessage()
        {
            _outOfBombsMessage.SetActive(true);
            // Cancelling the pending hide restarts the window, so repeated calls keep the message
            // up until two seconds after the last one.
            CancelInvoke(nameof(HideOutOfBombsMessage));
            Invoke(nameof(HideOutOfBombsMessage), OUT_OF_BOMBS_MESSAGE_SHOW_TIME);
        }

        private void HideOutOfBombsMessage()
        {
            _outOfBombsMessage.SetActive(false);
        }

        /// <summary>
        /// Anchors the element at the point's place in the camera's view.
        /// </summary>
        private void PositionOverWorldPoint(GameObject element, Vector3 pointInWorldSpace)
        {
            // The viewport x and y, each 0..1 across the camera's view, become both anchors, so
            // the element sits at that fraction of its parent; the Vector2 conversion drops the
            // depth.
            Vector2 positionInViewport = _targetCamera.WorldToViewportPoint(pointInWorldSpace);
            var elementTransform = element.GetComponent<RectTransform>();
            // An element without a RectTransform stays where it was created.
            if (elementTransform == null)
            {
                return;
            }

            elementTransform.anchorMin = positionInViewport;
            elementTransform.anchorMax = positionInViewport;
        }

        private void OnDestroy()
        {
            // Unsubscribes from every bar still in the dictionary.
            foreach (var healthBar in _healthBars.Values)
            {
                healthBar.ButtonPressed -= OnHealthBarPressed;
            }
        }
    }
}
