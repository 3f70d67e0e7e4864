/*
 * Shows the top bar's cash, shields, stars, store button and pinata badge. At Start it draws the
 * client's latest player image without animation. It then follows every server response that
 * carries a player state, animating the cash change, until OnDestroy unsubscribes. The public
 * methods let other code switch the store button and its sale look, drive the shield display and
 * its bump animation, and update the stars.
 */
using MideRel;
using PirateKings.Assets.Scripts.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.CashBar
{
    /// <summary>
    /// The top bar: the player's cash as the server last reported it, the shields, the stars, the
    /// store button (which opens the cash store) and the pinata badge.
    /// </summary>
    public class CashBarView : MonoBehaviour, ICashBar
    {
        /// <summary>
        /// Animator parameter names: the trigger on the shield display animator and the bool on the
        /// store button animator.
        /// </summary>
        private const string BUMP_AND_SHAKE_TRIGGER_NAME = "bump_and_shake";
        private const string SALE_BOOL_NAME = "is_sale";

        [SerializeField] private TopBarCash _topBarCash;
        [SerializeField] private GUISlider _guiSlider;
        [SerializeField] private Button _buyButton;
        [SerializeField] private Animator _buyButtonAnimator;
        [SerializeField] private GameObject _shieldDisplay;
        [SerializeField] private GameObject[] _shields;
        [SerializeField] private Animator _shieldDisplayAnimator;
        [SerializeField] private TextMeshProUGUI _starsText;
        [SerializeField] private Transform _starIcon;
        [SerializeField] private ParticleSystem _starWonParticles;
        [SerializeField] private TopBarPinataIndicator _pinataIndicator;

        /// <summary>
        /// The last count given to UpdateShields, kept for AreShieldsAtMax.
        /// </summary>
        private int _shieldsAmount;

        public GUISlider GuiSlider
        {
            get { return _guiSlider; }
        }

        public TopBarCash TopBarCash
        {
            get { return _topBarCash; }
        }

        private void Awake()
        {
            _buyButton.onClick.AddListener(OnBuyButtonClicked);
        }

        private void Start()
        {
            CKMClient ckmClient = JellyServiceLocator.CkmClient;
            // Drawn before subscribing and without animation, so the bar starts from the latest
            // known state.
            ShowPlayerState(ckmClient.LatestPlayerImage, false);
            ckmClient.OnServerResponse += OnServerResponse;
        }

        private void OnDestroy()
        {
            CKMClient ckmClient = JellyServiceLocator.CkmClient;
            // The locator may return null here, and then there is nothing to unsubscribe from.
            if (ckmClient != null)
            {
                ckmClient.OnServerResponse -= OnServerResponse;
            }
        }

        public void SetBuyButtonEnabledState(bool isEnabled)
        {
            _buyButton.interactable = isEnabled;
        }

        public void HideBuyBtn()
        {
            _buyButton.gameObject.SetActive(false);
        }

        public void ShowBuyBtn()
        {
            _buyButton.gameObject.SetActive(true);
        }

        public void UpdateBuyBtnVisualState(TopBarStoreButtonState state)
        {
            // Sale sets the bool true; every other state sets it false.
            _buyButtonAnimator.TrySetBool(SALE_BOOL_NAME, state == TopBarStoreButtonState.Sale);
        }

        public void ShowPinataIndicator()
        {
            _pinataIndicator.Show();
        }

        public void BumpAndShakeShieldDisplay()
        {
            _shieldDisplayAnimator.TrySetTrigger(BUMP_AND_SHAKE_TRIGGER_NAME);
        }

        public void SetShieldDisplay(bool showShieldDisplay)
        {
            _shieldDisplay.SetActive(showShieldDisplay);
        }

        public bool AreShieldsAtMax()
        {
            // A count at or above the number of icons counts as full, so counts beyond the icons
            // still report max.
            return _shieldsAmount >= _shields.Length;
        }

        /// <summary>
        /// One shield icon shows for each shield the player holds.
        /// </summary>
        public void UpdateShields(int shieldAmount, bool overrideAddedShield = false)
        {
            _shieldsAmount = shieldAmount;
            for (int i = 0; i < _shields.Length; i++)
            {
                // With 3 icons and 2 shields, icons 0 and 1 show and icon 2 hides; 5 shields show
                // all 3, and 0 or fewer hide them all.
                _shields[i].SetActive(i < shieldAmount);
            }
        }

        public void UpdateStarsText(string value)
        {
            _starsText.text = value;
        }

        public void PlayStarWonParticleSystem()
        {
            _starWonParticles.Play(true);
        }

        public Vector3 GetStarPostion()
        {
            return _starIcon.position;
        }

        private void OnServerResponse(BaseServerResponse response)
        {
            // Responses without a player state leave the bar unchanged.
            if (response.PlayerState != null)
            {
                ShowPlayerState(response.PlayerState, true);
            }
        }

        private void ShowPlayerState(PlayerState playerState, bool animate)
        {
            _topBarCash.SetCash(playerState.Cash, animate);
            UpdateShields(playerState.Shields);
        }

        private void OnBuyButtonClicked()
        {
            // Opens the cash store and names the cash bar as the opening button.
            GUIManager.Instance.ShowCashPremiumStore(PremiumStoreAnalytics.OpenStoreButton.CashBar.ToString());
        }
    }
}
