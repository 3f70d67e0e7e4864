/*
 * Shows the power-ups indicator once the tutorial reaches the power-ups step, placed by the store
 * location from the login response. If power-ups are disabled in that response, the component
 * destroys its own game object in Awake and never subscribes. Otherwise it listens for tutorial
 * state changes on the gameplay event bus. On the first state at or past
 * PowerupsTutorialInProgress, it instantiates the prefab once into the container.
 */
namespace PirateKings.Framework.Services
{
    using global::MideRel;
    using PirateKings.Assets.Scripts.Web_Service.ServerObjects;
    using UnityEngine;

    public class PowerupsIndicatorAppearanceController : MonoBehaviour
    {
        [SerializeField]
        private GameObject _powerupsIndicatorPrefab = null;

        [SerializeField]
        private RectTransform _topPositionPlaceholder = null;

        [SerializeField]
        private RectTransform _navButtonPositionPlaceholder = null;

        [SerializeField]
        private RectTransform _powerupsIndicatorContainer = null;

        [SerializeField]
        private Camera UICamera;

        [SerializeField]
        private Camera TkCamera;

        private GameObject _indicatorInstance;

        #region MonoBehaviour Callbacks

        private void Awake()
        {
            if (LoginResponseContainer.LoginResponse.Variables.powerups_enabled == false)
            {
                Destroy(gameObject);
                return;
            }

            SubscribeOnGameTutorialEvents();
        }

        private void OnDestroy()
        {
            UnsubscribeFromGameTutorialEvents();
        }

        #endregion

        #region Game Tutorial Events Subscribtion

        private void SubscribeOnGameTutorialEvents()
        {
            // Removing before adding keeps the handler from being attached twice if subscription
            // runs more than once.
            JellyServiceLocator.GameplayEventBus.TutorialStateChanged -= OnTutorialStateChanged;
            JellyServiceLocator.GameplayEventBus.TutorialStateChanged += OnTutorialStateChanged;
        }

        private void UnsubscribeFromGameTutorialEvents()
        {
            JellyServiceLocator.GameplayEventBus.TutorialStateChanged -= OnTutorialStateChanged;
        }

        private void OnTutorialStateChanged(TutorialManager.TutorialState oldState, TutorialManager.TutorialState newState)
        {
            // Relies on the enum's numeric order: every state declared at or after
            // PowerupsTutorialInProgress counts as reached.
            if(newState < TutorialManager.TutorialState.PowerupsTutorialInProgress)
            {
                return;
            }

            // Only one indicator is ever created; later state changes are ignored once the
            // instance exists.
            if (_indicatorInstance != null)
            {
                return;
            }

            PlaceIndicatorOnScreen();
        }

        private void PlaceIndicatorOnScreen()
        {
            PowerupStoreLocation location = LoginResponseContainer.LoginResponse.Variables.powerup_store_location;
            // Any location other than NavButton falls back to the top placeholder.
            RectTransform placeholder = location == PowerupStoreLocation.NavButton ? _navButtonPositionPlaceholder : _topPositionPlaceholder;

            _indicatorInstance = Instantiate(_powerupsIndicatorPrefab);
            // The container is moved, not the instance. Parenting with worldPositionStays false
            // then keeps the instance's local layout inside the container.
            _powerupsIndicatorContainer.anchoredPosition = placeholder.anchoredPosition;

            RectTransform indicatorRect = _indicatorInstance.GetComponent<RectTransform>();
            indicatorRect.SetParent(_powerupsIndicatorContainer, false);

            if (location == PowerupStoreLocation.NavButton)
            {
                // Uses the instance's rect width after parenting, so the value comes from its
                // layout inside the container.
                PinIconToRightSide(indicatorRect.rect.width);
            }

            indicatorRect.localScale = Vector2.one;
        }

        private void PinIconToRightSide(float iconWidth)
        {
            Vector2 indicatorPos = _powerupsIndicatorContainer.anchoredPosition;
            // Only x is replaced. With a 100-wide icon, x becomes -50, moving the container left
            // by half the icon width, while y keeps the placeholder's value.
            indicatorPos.x = -1.0f * (iconWidth / 2.0f);
            _powerupsIndicatorContainer.anchoredPosition = indicatorPos;
        }

        #endregion
    }
}
