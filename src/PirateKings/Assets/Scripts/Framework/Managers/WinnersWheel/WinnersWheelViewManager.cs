/*
 * Runs the main-screen winners wheel as a Unity component. Setup stores the wheel data and
 * restarts the countdown. The Play methods fire animator triggers and return promises that resolve
 * after the fixed _animationDuration, not on the animator's own events, while progress is drawn
 * frame by frame by a coroutine. _data is shared by the progress text, the prize type and the
 * popup URLs, and DisposeWinnersWheelView clears it along with the timer and hides the root.
 */
using System.Collections;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.Helpers;
using PirateKings.Framework.Services.Timers;
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Managers.WinnersWheel
{
    /// <summary>
    /// The winners wheel on the main screen: the front shows the bar's tokens and the campaign's
    /// time left, the back the bar's prize in one or two rows. Tapping the bar asks for the info
    /// popup; when the campaign's time runs out it asks for the time-up popup.
    /// </summary>
    public class WinnersWheelViewManager : MonoBehaviour, IWinnersWheelViewManager
    {
        private const string SHOW_TRIGGER_NAME = "Show";
        private const string HIDE_TRIGGER_NAME = "Hide";
        private const string SWAP_TRIGGER_NAME = "Swap";
        private const string FULL_BAR_TRIGGER_NAME = "FullBar";

        [SerializeField]
        private GameObject _root;

        [SerializeField]
        private Button _progressBarButton;

        [SerializeField]
        private Image _progressBar;

        [SerializeField]
        private TextMeshProUGUI _progressText;

        [SerializeField]
        private TextMeshProUGUI _timerText;

        [SerializeField]
        private TextMeshProUGUI _prizeText;

        [SerializeField]
        private TextMeshProUGUI _firstPrizeRowText;

        [SerializeField]
        private TextMeshProUGUI _secondPrizeRowText;

        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// Seconds used both for each Play promise's wait and for the progress fill. A value of
        /// zero or less makes the fill jump straight to its end value.
        /// </summary>
        [SerializeField]
        private float _animationDuration;

        [Inject]
        public ShowWinnersWheelInfoSignal ShowWinnersWheelInfoSignal { get; set; }

        [Inject]
        public ShowWinnersWheelTimeUpSignal ShowWinnersWheelTimeUpSignal { get; set; }

        [Inject]
        public ITimersService TimersService { get; set; }

        private WinnersWheelViewManagerData _data;
        /// <summary>
        /// The token count last drawn; PlayUpdateProgress animates from it.
        /// </summary>
        private int _currentTokensAmount;
        private ITimerObject _timer;

        public MiniGameNameType PrizeType
        {
            // Falls back to None when no wheel is set up or after DisposeWinnersWheelView.
            get { return _data == null ? MiniGameNameType.None : _data.PrizeType; }
        }

        public bool IsWinnersWheelActive { get; private set; }

        private void Awake()
        {
            // The wheel starts hidden; PlayShowAnimation is what makes it visible.
            _root.SetActive(false);
            _progressBarButton.onClick.AddListener(OnProgressBarClicked);
        }

        public void SetupSingleRowBackView(string prizeText, WinnersWheelPrizeData prizeData)
        {
            _prizeText.text = prizeText;
            _firstPrizeRowText.text = prizeData.ToString();
            // The second row is hidden here and turned back on only by the double-row setup.
            _secondPrizeRowText.gameObject.SetActive(false);
        }

        public void SetupDoubleRowBackView(string prizeText, WinnersWheelPrizeData prizeData1, WinnersWheelPrizeData prizeData2)
        {
            _prizeText.text = prizeText;
            _firstPrizeRowText.text = prizeData1.ToString();
            _secondPrizeRowText.text = prizeData2.ToString();
            _secondPrizeRowText.gameObject.SetActive(true);
        }

        public void SetupWinnersWheelWithIcon(WinnersWheelViewManagerData data)
        {
            // _data is stored before SetProgress so the bar uses the new wheel's total.
            _data = data;
            SetProgress(data.CurrentTokensAmount);
            // The old countdown is released first so a re-setup or swap never leaves two timers
            // ticking into the same text.
            DisposeTimer();
            // A negative remaining time is clamped to zero before the unsigned cast, which would
            // otherwise wrap it to a huge value.
            _timer = TimersService.RunTimerFor((ulong)System.Math.Max(0L, data.RemainingTimeInSeconds));
            _timer.Tick += OnTimerTick;
            _timer.Ended += OnTimerEnded;
        }

        public void DisposeWinnersWheelView()
        {
            IsWinnersWheelActive = false;
            DisposeTimer();
            // Clearing _data makes taps on the bar do nothing and makes PrizeType report None.
            _data = null;
            _root.SetActive(false);
        }

        public IPromise SwapWinnersWheel(WinnersWheelViewManagerData swapTo)
        {
            _animator.TrySetTrigger(SWAP_TRIGGER_NAME);
            // The new data and progress are set right after the swap trigger, while the returned
            // promise waits the full duration.
            SetupWinnersWheelWithIcon(swapTo);
            return WaitForAnimation();
        }

        public IPromise PlayUpdateProgress(int toValue, WinnersWheelParticlesAmountType particlesAmountType)
        {
            var promise = new Promise();
            // Starts from the last drawn amount, not from the wheel data.
            StartCoroutine(AnimateProgress(_currentTokensAmount, toValue, promise));
            return promise;
        }

        public IPromise PlayFullBarAnimation()
        {
            _animator.TrySetTrigger(FULL_BAR_TRIGGER_NAME);
            if (_data != null)
            {
                // Without data nothing is redrawn, but the trigger and the wait still run.
                SetProgress(_data.TotalTokensAmount);
            }
            return WaitForAnimation();
        }

        public IPromise PlayShowAnimation()
        {
            IsWinnersWheelActive = true;
            _root.SetActive(true);
            _animator.TrySetTrigger(SHOW_TRIGGER_NAME);
            return WaitForAnimation();
        }

        public IPromise PlayHideAnimation()
        {
            // Hiding only plays the trigger. The root stays active and IsWinnersWheelActive stays
            // true until DisposeWinnersWheelView.
            _animator.TrySetTrigger(HIDE_TRIGGER_NAME);
            return WaitForAnimation();
        }

        private void OnProgressBarClicked()
        {
            if (_data != null)
            {
                ShowWinnersWheelInfoSignal.Dispatch(GetPopupUrls(false));
            }
        }

        private void OnTimerTick(ulong remainingSeconds)
        {
            _timerText.text = TimersTimeDefaultFormatHelper.GetFormatedTime((long)remainingSeconds);
        }

        private void OnTimerEnded()
        {
            WinnersWheelPopupsUrlData urls = GetPopupUrls(true);
            // Released so no further callbacks arrive for this campaign; a new setup starts a
            // fresh timer.
            DisposeTimer();
            ShowWinnersWheelTimeUpSignal.Dispatch(urls);
        }

        private WinnersWheelPopupsUrlData GetPopupUrls(bool isCampaignFinished)
        {
            // Reads _data without a check. Both callers reach it only with data set, since the
            // timer exists only after a setup and is disposed before _data is cleared.
            WinnersWheelPopupsData popups = _data.PopupsData;
            return new WinnersWheelPopupsUrlData
            {
                PopupBackgroundImageUrl = isCampaignFinished ? popups.TimeUpPopupImageUrl : popups.InfoPopupImageUrl,
                PopupButtonImageUrl = isCampaignFinished ? popups.TimeUpPopupButtonUrl : popups.InfoPopupButtonUrl,
                IsCampaignFinished = isCampaignFinished
            };
        }

        private void SetProgress(int tokensAmount)
        {
            _currentTokensAmount = tokensAmount;
            int totalTokens = _data == null ? 0 : _data.TotalTokensAmount;
            // A total of zero or less gives an empty bar instead of a division by zero. For
            // example, 30 of 120 tokens fills 0.25 and reads 30/120.
            _progressBar.fillAmount = totalTokens <= 0 ? 0f : (float)tokensAmount / totalTokens;
            _progressText.text = tokensAmount.ToString("N0") + "/" + totalTokens.ToString("N0");
        }

        private IEnumerator AnimateProgress(int fromValue, int toValue, Promise promise)
        {
            for (float elapsed = 0f; elapsed < _animationDuration; elapsed += Time.deltaTime)
            {
                // Each frame draws the value interpolated by elapsed time, and the int cast
                // truncates. For example, going from 10 to 20, a quarter of the way through shows
                // 12.
                SetProgress((int)Mathf.Lerp(fromValue, toValue, elapsed / _animationDuration));
                yield return null;
            }
            // The exact final value is drawn once the loop ends, since the last frame can stop
            // short of it.
            SetProgress(toValue);
            promise.SafeResolve();
        }

        private IPromise WaitForAnimation()
        {
            var promise = new Promise();
            StartCoroutine(ResolveAfter(_animationDuration, promise));
            return promise;
        }

        private static IEnumerator ResolveAfter(float seconds, Promise promise)
        {
            yield return new WaitForSeconds(seconds);
            promise.SafeResolve();
        }

        private void DisposeTimer()
        {
            if (_timer == null)
            {
                return;
            }

            _timer.Tick -= OnTimerTick;
            _timer.Ended -= OnTimerEnded;
            _timer.Dispose();
            _timer = null;
        }

        private void OnDestroy()
        {
            // Unhooks the timer so its callbacks do not reach a destroyed component.
            DisposeTimer();
        }
    }
}
