/*
 * Shows one pickable egg. It runs an idle animation loop until the egg is clicked, a pop
 * transition that reveals either a fail character or coins with a cash amount, a delayed reveal of
 * unpicked eggs when the game ends, and a flying-coins trajectory. Reset restores the unpopped
 * state and starts the idle coroutine; PopupItem picks the pop or reveal path and stops that
 * coroutine. Clicked only raises EggClick with the item's index, and WasClicked is read from the
 * button, so disabling the button is what ends the idle loop. Reveal and flying-coins coroutines
 * run on the injected CoroutineService; the others run on this object.
 */
using System;
using System.Collections;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay;
using PirateKings.Assets.Scripts.UI.Animations;
using PirateKings.Framework.Services;
using RSG;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.PopUntilFail
{
    public class PickUntilFailItemView : View
    {
        private const string PLAY_IDLE_ANIMATION_TRIGGER_NAME = "RandomIdle";
        private const string PLAY_EGG_COINS_REVEAL_TRIGGER_NAME = "EggCoinsReveal";

        /// <summary>
        /// The first idle animation waits 2 to 5 s, picked once in Awake; later ones wait 5 to 10
        /// s, re-rolled each time.
        /// </summary>
        private const float MIN_IDLE_ANIMATION_SPAWN_DELAY = 2f;
        private const float MAX_IDLE_ANIMATION_SPAWN_DELAY = 5f;
        private const float MIN_IDLE_ANIMATION_INTERVAL = 5f;
        private const float MAX_IDLE_ANIMATION_INTERVAL = 10f;
        private const float PARTICLES_DELAY = .15f;
        private const float PLAY_FLYING_COINS_ANIMATION_DELAY = 0.3f;
        /// <summary>
        /// Each egg revealed at game end waits its own random 0 to 0.3 s, so the reveals are
        /// staggered.
        /// </summary>
        private const float MIN_REVEAL_TIME_AT_END_GAME = 0f;
        private const float MAX_REVEAL_TIME_AT_END_GAME = .3f;

        [SerializeField] private int _index;
        [Header("UI")]
        [SerializeField] private Button _itemButton;
        [SerializeField] private ParticleSystem _itemPopParticleEffect;
        [SerializeField] private Image _failPickCharacterImage;
        [SerializeField] private Image _coinsImage;
        [SerializeField] private Image _revealedItemCashInsideImage;
        [SerializeField] private Image _revealedItemBunnyInsideImage;
        [SerializeField] private TextMeshProUGUI _prizeAmount;

        [Header("Misc")]
        [SerializeField] private CashDisplayer _cashDisplayHelper;
        [SerializeField] private Animator _eggAnimator;
        [SerializeField] private RectTransform _flyfromTransform;
        [SerializeField] private RectTransform _flytoTransform;
        [SerializeField] private UiElementTrajectoryAnimator _trajectoryAnimator;

        private float _idleAnimationSpawnDelay;
        private float _idleAnimationInterval;
        private Coroutine _idleAnimationCoroutine;

        [Header("Trajectory Params")] 
        [SerializeField, Range(.1f, 2f)] private float _flyAnimationTime = .5f;
        [SerializeField, Range(1, 20)] private int _flyingCoinsAmount = 10;

        private readonly Color32 _labelTintedColor = new Color32(180, 182, 63, 255);

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        public event Action<int> EggClick;

        protected void Awake()
        {
            base.Awake();
            _idleAnimationSpawnDelay = UnityEngine.Random.Range(MIN_IDLE_ANIMATION_SPAWN_DELAY, 
                MAX_IDLE_ANIMATION_SPAWN_DELAY);
        }
        protected void OnDestroy()
        {
            if (_idleAnimationCoroutine != null)
            {
                StopCoroutine(_idleAnimationCoroutine);
            }
            base.OnDestroy();
        }

        private IEnumerator PlayIdleAnimation()
        {
            yield return new WaitForSeconds(_idleAnimationSpawnDelay);

            // Checked between waits, so the loop ends within one interval of the button becoming
            // non-interactable, even without StopCoroutine.
            while (!WasClicked)
            {
                _eggAnimator.TrySetTrigger(PLAY_IDLE_ANIMATION_TRIGGER_NAME);
                _idleAnimationInterval = UnityEngine.Random.Range(MIN_IDLE_ANIMATION_INTERVAL, 
                    MAX_IDLE_ANIMATION_INTERVAL);
                yield return new WaitForSeconds(_idleAnimationInterval);
            }
        }

        /// <summary>
        /// Returns the egg to its unpopped, clickable state with all revealed content hidden, then
        /// restarts the idle loop.
        /// </summary>
        public void Reset()
        {
            _itemButton.interactable = true;
            _itemButton.image.enabled = true;
            _cashDisplayHelper.gameObject.SetActive(false);
            _itemPopParticleEffect.Stop();
            _failPickCharacterImage.gameObject.SetActive(false);
            _coinsImage.gameObject.SetActive(false);
            _revealedItemCashInsideImage.gameObject.SetActive(false);
            _revealedItemBunnyInsideImage.gameObject.SetActive(false);
            DisplayPoppedItem(false);
            // The handle is kept so PopupItem and OnDestroy can stop this loop.
            _idleAnimationCoroutine = StartCoroutine(PlayIdleAnimation());
        }

        public void PopupItem(bool shouldReveal, bool isFail, long cashValue)
        {
            // shouldReveal selects the end-of-game reveal; otherwise the egg pops as a pick.
            if (shouldReveal)
            {
                CoroutineService.StartCoroutine(RvealItemAtGameEnd(isFail, cashValue));
            }
            else
            {
                StartCoroutine(PlayEggPopTransition(isFail, cashValue));
            }

            if (_idleAnimationCoroutine != null)
            {
                StopCoroutine(_idleAnimationCoroutine);
            }
        }

        private IEnumerator RvealItemAtGameEnd(bool isFail, long cashValue)
        {
            float delay = UnityEngine.Random.Range(MIN_REVEAL_TIME_AT_END_GAME, MAX_REVEAL_TIME_AT_END_GAME);

            yield return new WaitForSeconds(delay);

            _revealedItemCashInsideImage.gameObject.SetActive(!isFail);
            _revealedItemBunnyInsideImage.gameObject.SetActive(isFail);

            // Only a cash egg plays the coins reveal trigger; a fail egg shows
            // _revealedItemBunnyInsideImage instead.
            if (!isFail)
            {
                _eggAnimator.TrySetTrigger(PLAY_EGG_COINS_REVEAL_TRIGGER_NAME);
            }

            // The amount is passed to DisplayCash even for a fail egg, where the displayer stays
            // hidden; the label is tinted either way.
            _cashDisplayHelper.gameObject.SetActive(!isFail);
            _cashDisplayHelper.DisplayCash(cashValue);
            TintLabelColor();
        }
        
        public void TintLabelColor()
        {
            _prizeAmount.color = _labelTintedColor;
        }
        public void PlayFlyingCoinsAnimation()
        {
            CoroutineService.StartCoroutine(PlayFlyingCoinsAnimationWithDelay());
        }

        public void DisableButton()
        {
            _itemButton.interactable = false;
        }
        
        private IEnumerator PlayFlyingCoinsAnimationWithDelay()
        {
            // Positions are read after the 0.3 s wait, so they reflect where the transforms are at
            // launch.
            yield return new WaitForSeconds(PLAY_FLYING_COINS_ANIMATION_DELAY);

            // With the defaults, 10 coin prefabs are spawned 0.5 s apart from _flyfromTransform to
            // _flytoTransform and destroyed on arrival.
            PrefabTrajectoryAnimationRequest request = new PrefabTrajectoryAnimationRequest
            {
                DelayBetweenInstantiation = _flyAnimationTime,
                DestroyWhenTargetReached = true,
                FromPosition = _flyfromTransform.position,
                ToPosition = _flytoTransform.position,
                ParticlesAmount = _flyingCoinsAmount
            };

            _trajectoryAnimator.AnimateWithInstantiatePrefab(request);
        }

        /// <summary>
        /// Popping hides the egg's button image; Reset shows it again.
        /// </summary>
        private void DisplayPoppedItem(bool isActive)
        {
            _itemButton.image.enabled = !isActive;
        }

        /// <summary>
        /// Particles start first, and the contents appear 0.15 s later: either the fail character,
        /// or the coins and cash amount.
        /// </summary>
        private IEnumerator PlayEggPopTransition(bool isFail, long cashValue)
        {
            _itemPopParticleEffect.Play();
            yield return new WaitForSeconds(PARTICLES_DELAY);
            _failPickCharacterImage.gameObject.SetActive(isFail);
            _coinsImage.gameObject.SetActive(!isFail);
            _cashDisplayHelper.gameObject.SetActive(!isFail);
            _cashDisplayHelper.DisplayCash(cashValue);
            DisplayPoppedItem(true);
        }

        /// <summary>
        /// Derived from the button, so any call that makes the button non-interactable, such as
        /// DisableButton, counts as clicked.
        /// </summary>
        public bool WasClicked => !_itemButton.interactable;
        public UiElementTrajectoryAnimator TrajectoryAnimator => _trajectoryAnimator;

        /// <summary>
        /// Raises EggClick with the serialized _index so a listener can tell which egg was hit; it
        /// does not change the button state.
        /// </summary>
        public void Clicked()
        {
            EggClick.SafeInvoke(_index);
        }
    }
}
