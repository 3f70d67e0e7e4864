/*
 * Is the main scene's root object for the gameplay context. It holds scene references set in the
 * inspector: the wheel and its stake controls, menus and bars, effect managers, cameras and
 * raycast data. It gives them out through read-only getters. When the object wakes it builds a
 * GameplayContext with itself as the source of those references, stores it as the view's context,
 * and then starts and launches it. Every reference the context reads must be set in the scene
 * before Awake runs, since nothing here checks for missing ones.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.Managers.WinnersWheel;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Views.CashBar;
using PirateKings.Assets.Scripts.Framework.Views.TopWoodBar;
using PirateKings.Assets.Scripts.GUI.IslandShop;
using PirateKings.Framework.GameElements;
using PirateKings.Framework.Managers.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using PirateKings.FX;
using PirateKings.Game.AutoSpin;
using PirateKings.GUI;
using PirateKings.GUI.MainMenu;
using PirateKingsConfigurationEditor;
using strange.extensions.context.impl;
using UnityEngine;

namespace PirateKings.Framework
{
    /// <summary>
    /// The main scene's ContextView: it holds the scene objects the gameplay context and its feature
    /// helpers share, and creates, starts and launches the context in Awake.
    /// </summary>
    public class GameplayContextView : ContextView
    {
        /// <summary>
        /// Serialized fields are set in the scene; the getters below have no setters, so code using
        /// this view cannot swap one reference for another.
        /// </summary>
        [SerializeField] private PirateKingsClientInputManagerConfiguration _inputManagerConfig;

        #region Wheel

        /// <summary>
        /// The wheel, its stake controls and the sprites and text used with spinning.
        /// </summary>
        [SerializeField] private PirateKingWheelView _wheelView;
        [SerializeField] private PirateKingsSpinBetControlsView _betControlsView;
        /// <summary>
        /// Returned as the same array, so a caller that changes an element changes it for every
        /// other reader.
        /// </summary>
        [SerializeField] private Sprite[] _wheelEconomyIcons;
        [SerializeField] private Sprite _cashWheelCampaignIcon;
        [SerializeField] private AutoSpinTextController _autoSpinTextController;

        #endregion

        #region Menus and bars

        /// <summary>
        /// Main menu, top bars and shop objects for the main screen.
        /// </summary>
        [SerializeField] private MainMenuController _mainMenuController;
        [SerializeField] private TopWoodBarView _topWoodBarView;
        [SerializeField] private CashBarView _cashBarView;
        [SerializeField] private TopBarPinataIndicator _pinataIndicatorView;
        [SerializeField] private PirateKingsButton _pirateKingsButton;
        [SerializeField] private IslandShop _islandShop;

        #endregion

        #region Effects

        /// <summary>
        /// Effect and animation managers; the bomb strike claim animation here is the one that
        /// flies claimed prizes to the counters.
        /// </summary>
        [SerializeField] private PremiumStoreFxManager _premiumStoreFxManager;
        [SerializeField] private StealFxManager _stealFxManager;
        [SerializeField] private FlyingStarManager _flyingStarManager;
        [SerializeField] private BombStrikeMainScreenFxManager _bombStrikeMainScreenFxManager;
        [SerializeField] private BombStrikeClaimPrizeAnimation _bombStrikeClaimAnimation;
        [SerializeField] private TournamentsFxManager _tournamentsFxManager;
        [SerializeField] private AttackFxManager _attackFxManager;
        [SerializeField] private OtherPlayerIslandManager _otherPlayerIslandManager;
        [SerializeField] private WinnersWheelViewManager _winnersWheelViewManager;
        [SerializeField] private PowerupFxManager _powerupFxManager;
        /// <summary>
        /// Pairs of powerup type and sprite; this view never checks them for duplicates or gaps.
        /// </summary>
        [SerializeField] private PowerupTypeToSprite[] _powerupSpritesConfig;

        #endregion

        #region Cameras and raycasters

        /// <summary>
        /// The separate cameras of the scene, one per layer of rendering: world, GUI, the camera
        /// named Tk, effects and effects background.
        /// </summary>
        [SerializeField] private Camera _gameWorldCamera;
        [SerializeField] private Camera _guiCamera;
        [SerializeField] private Camera _tkCamera;
        [SerializeField] private Camera _fxCamera;
        [SerializeField] private Camera _fxBackgroundCamera;
        /// <summary>
        /// Data for the GUI raycast service; this view only holds it.
        /// </summary>
        [SerializeField] private GuiRaycastServiceData[] _guiRaycastServiceData;

        #endregion

        /// <summary>
        /// The getters hand out the scene references unchanged and compute nothing, so a field left
        /// empty in the inspector comes back as null.
        /// </summary>
        public PirateKingsClientInputManagerConfiguration InputManagerConfig
        {
            get { return _inputManagerConfig; }
        }

        public PirateKingWheelView WheelView
        {
            get { return _wheelView; }
        }

        public PirateKingsSpinBetControlsView BetControlsView
        {
            get { return _betControlsView; }
        }

        /// <summary>
        /// The array itself is returned, not a copy.
        /// </summary>
        public Sprite[] WheelEconomyIcons
        {
            get { return _wheelEconomyIcons; }
        }

        public Sprite CashWheelCampaignIcon
        {
            get { return _cashWheelCampaignIcon; }
        }

        public AutoSpinTextController AutoSpinTextController
        {
            get { return _autoSpinTextController; }
        }

        public MainMenuController MainMenuController
        {
            get { return _mainMenuController; }
        }

        public TopWoodBarView TopWoodBarView
        {
            get { return _topWoodBarView; }
        }

        public CashBarView CashBarView
        {
            get { return _cashBarView; }
        }

        public TopBarPinataIndicator PinataIndicatorView
        {
            get { return _pinataIndicatorView; }
        }

        public PirateKingsButton PirateKingsButton
        {
            get { return _pirateKingsButton; }
        }

        public IslandShop IslandShop
        {
            get { return _islandShop; }
        }

        public PremiumStoreFxManager PremiumStoreFxManager
        {
            get { return _premiumStoreFxManager; }
        }

        public StealFxManager StealFxManager
        {
            get { return _stealFxManager; }
        }

        public FlyingStarManager FlyingStarManager
        {
            get { return _flyingStarManager; }
        }

        public BombStrikeMainScreenFxManager BombStrikeMainScreenFxManager
        {
            get { return _bombStrikeMainScreenFxManager; }
        }

        public BombStrikeClaimPrizeAnimation BombStrikeClaimAnimation
        {
            get { return _bombStrikeClaimAnimation; }
        }

        public AttackFxManager AttackFxManager
        {
            get { return _attackFxManager; }
        }

        public OtherPlayerIslandManager OtherPlayerIslandManager
        {
            get { return _otherPlayerIslandManager; }
        }

        public TournamentsFxManager TournamentsFxManager
        {
            get { return _tournamentsFxManager; }
        }

        public WinnersWheelViewManager WinnersWheelViewManager
        {
            get { return _winnersWheelViewManager; }
        }

        public PowerupFxManager PowerupFxManager
        {
            get { return _powerupFxManager; }
        }

        /// <summary>
        /// The array itself is returned, as with the wheel icons.
        /// </summary>
        public PowerupTypeToSprite[] PowerupSpritesConfig
        {
            get { return _powerupSpritesConfig; }
        }

        public Camera GameWorldCamera
        {
            get { return _gameWorldCamera; }
        }

        public Camera GuiCamera
        {
            get { return _guiCamera; }
        }

        public Camera TkCamera
        {
            get { return _tkCamera; }
        }

        public Camera FxCamera
        {
            get { return _fxCamera; }
        }

        public Camera FxBackgroundCamera
        {
            get { return _fxBackgroundCamera; }
        }

        /// <summary>
        /// The array itself is returned, as with the other arrays.
        /// </summary>
        public GuiRaycastServiceData[] GuiRaycastServiceData
        {
            get { return _guiRaycastServiceData; }
        }

        private void Awake()
        {
            // The context gets this view, so it can read every reference above while it sets
            // itself up.
            var gameplayContext = new GameplayContext(this);
            // Stored in the ContextView field, so the view keeps the context it created.
            context = gameplayContext;
            // Start comes before Launch so the context's bindings are in place when launching uses
            // them.
            gameplayContext.Start();
            gameplayContext.Launch();
        }
    }
}
