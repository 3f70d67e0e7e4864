/*
 * Drives a race leaderboard made of wave rows, each run by a RaceWaveController that Awake binds
 * to its wave data, with the first NUMBER_OF_LANES rows carrying players and row
 * LOCAL_PLAYER_WAVE_INDEX reserved for the local player. The expected order is SetupPreRace, which
 * shows the entry panel and lays out lanes instantly, then AnimatePreRaceToRace, which parks the
 * other pirates past the right edge and animates every row into race state, then repeated
 * UpdateRaceProgress calls. SetupRace is the direct route into race state with no transition. Each
 * update recomputes which lanes hold the top score, using _previousFirstPlayersIndices to animate
 * only flags that change, and restarts a coroutine that plays _globalSpeedAnimationCurve into
 * _globalSpeedNormalized. Row colours alternate dark for even rows and light for odd rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Generic;
using PirateKings.Assets.Scripts.Framework.Views.Race;
using PirateKings.Framework.DataTypes.Race;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Race
{
    
    /// <summary>
    /// ExecuteInEditMode makes Awake, and with it the wave-controller binding, run in the editor
    /// too.
    /// </summary>
    [ExecuteInEditMode]
    public class RaceLeaderboardView : MonoBehaviour, IRaceLeaderboardView
    {
        
        // Private Constants
        // ________________________________________________________________________________________

        private const int NUMBER_OF_LANES = 5;
        private const int NUMBER_OF_WAVES = 6;

        /// <summary>
        /// Row of the local player: bound as local in BindToWaveControllers, never parked by
        /// SendOtherPlayersToRight, and the only lane whose flag SetupPreRace hides.
        /// </summary>
        private const int LOCAL_PLAYER_WAVE_INDEX = 2;


        /// <summary>
        /// Animator triggers for the pre-race panel; the instant variants are chosen by passing
        /// true, as SetupRace does to hide the panel without a transition.
        /// </summary>
        private const string PRERACE_PANEL_SHOW_TRIGGER_NAME = "Show";

        private const string PRERACE_PANEL_HIDE_TRIGGER_NAME = "Hide";

        private const string PRERACE_PANEL_SHOW_INSTANT_TRIGGER_NAME = "ShowInstant";

        private const string PRERACE_PANEL_HIDE_INSTANT_TRIGGER_NAME = "HideInstant";


        /// <summary>
        /// Progress above the 0 to 1 range, applied by SendOtherPlayersToRight so the other pirates
        /// start from there when AnimatePreRaceToRace animates them to their scores.
        /// </summary>
        private const float OUTSIDE_RIGHT_BORDER_PROGRESS = 1.10f;
        

        // Serialized Private Objects
        // ________________________________________________________________________________________
        [SerializeField]
        private RaceViewData _raceViewData;

        /// <summary>
        /// Indexed by row; needs at least NUMBER_OF_LANES entries (SendOtherPlayersToRight visits
        /// rows 0 to 4) and no more than _raceViewData.WaveDatas holds.
        /// </summary>
        [SerializeField]
        private RaceWaveController[] _waveControllers;

        /// <summary>
        /// Indexed by lane only, so it needs an entry for every lane index below both
        /// NUMBER_OF_LANES and the wave controller count.
        /// </summary>
        [SerializeField]
        private RaceLeaderboardProfileView[] _profileViews;
        
        /// <summary>
        /// Written each frame by AnimateGlobalSpeedCoroutine and reset to 0 when it ends;
        /// serialized so it can also be set in the inspector.
        /// </summary>
        [SerializeField]
        [Range(0.0f, 1.0f)]
        private float _globalSpeedNormalized;


        [Header("Pirate Animation Parameters")]
        [SerializeField]
        [Tooltip("Curve describing the pirate avatar's movement when a progress update is received")]
        private AnimationCurve _pirateProgressAnimationCurve;
        
        [SerializeField]
        [Tooltip("Curve describing global speed parameter change over time as the progress animations occur")]
        private AnimationCurve _globalSpeedAnimationCurve;
        
        /// <summary>
        /// Shared by pirate movement, score text animation and the global speed curve, so they all
        /// finish together.
        /// </summary>
        [SerializeField]
        [Tooltip("Duration of the pirate avatar's movement when a progress update is received")]
        private float _pirateProgressAnimationDuration;
        
        [SerializeField]
        [Tooltip("Transform used to mark the leftmost position a Pirate can be positioned at")]
        private Transform _leftBorderMarkerTransform;
        
        [SerializeField]
        [Tooltip("Transform used to mark the rightmost position a Pirate can be positioned at")]
        private Transform _rightBorderMarkerTransform;
        
        [Header("Wave Animation Parameters")]
        [SerializeField]
        [Tooltip("Duration of the color transition of waves when displaying the winning player")]
        private float _waveColorAnimationDuration;
        
        /// <summary>
        /// Dark colours are used for even rows (0, 2, 4), light colours for odd rows.
        /// </summary>
        [Header("Dark Wave Colors")]
        [SerializeField]
        [Tooltip("HSB Color parameters of the wave when ACTIVE (player in row)")]
        private HSBColorData _darkWaveNormalColorData;
        
        [SerializeField]
        [Tooltip("HSB Color parameters of the wave when INACTIVE (no player in row)")]
        private HSBColorData _darkWaveInactiveColorData;
        
        [SerializeField]
        [Tooltip("HSB Color parameters of the wave when HIGHLIGHTED (winning player in row)")]
        private HSBColorData _darkWaveHighlightColorData;

        
        [Header("Light Wave Colors")]
        [SerializeField]
        [Tooltip("HSB Color parameters of the wave when ACTIVE (player in row)")]
        private HSBColorData _lightWaveNormalColorData;
        
        [SerializeField]
        [Tooltip("HSB Color parameters of the wave when INACTIVE (no player in row)")]
        private HSBColorData _lightWaveInactiveColorData;
        
        [SerializeField]
        [Tooltip("HSB Color parameters of the wave when HIGHLIGHTED (winning player in row)")]
        private HSBColorData _lightWaveHighlightColorData;
        
        

        [Header("Pre-Race Panel")]
        [SerializeField]
        [Tooltip("Animator used to show or hide the pre-race panel")]
        private Animator _preRacePanelAnimator;
        
        [SerializeField]
        [Tooltip("Text displayed inside the pre-race panel")]
        private TextMeshProUGUI _preRacePanelText;
        
        /// <summary>
        /// Formatted with the minimum entry score as argument {0}.
        /// </summary>
        [SerializeField]
        [Tooltip("Format of the text displayed inside the pre-race panel")]
        [TextArea]
        private string _preRacePanelTextFormat;
        
        
        // Private Objects
        // ________________________________________________________________________________________
        private Promise _updateProgressAnimationCompletePromise;

        /// <summary>
        /// Recreated by each AnimatePreRaceToRace call and handed to every occupied lane's
        /// AnimatePirateProgress; this view never resolves it itself.
        /// </summary>
        private Promise _animatePreraceToRacePromise;
        
        private Coroutine _animatePreRaceToRaceCoroutine;
        
        /// <summary>
        /// Kept so a new update can stop the running curve and start it again from the beginning.
        /// </summary>
        private Coroutine _animateGlobalSpeedCoroutine;

        /// <summary>
        /// Lane indices that currently show a first-place flag; HandleFirstPlaceFlags replaces the
        /// whole list on every call.
        /// </summary>
        private List<int> _previousFirstPlayersIndices = new List<int>();

        
        // Public Getters
        // ________________________________________________________________________________________

        public float GlobalSpeedMultiplier =>
            Mathf.Lerp(_raceViewData.GlobalSpeedMultiplierMinMax.x, _raceViewData.GlobalSpeedMultiplierMinMax.y, GlobalSpeedNormalized);

        /// <summary>
        /// Raw curve value that GlobalSpeedMultiplier maps linearly between the min and max in
        /// _raceViewData, for example min 1, max 3 and 0.5 give 2.
        /// </summary>
        public float GlobalSpeedNormalized => _globalSpeedNormalized;

        public AnimationCurve PirateProgressAnimationCurve => _pirateProgressAnimationCurve;
        
        
        /// <summary>
        /// World-space x of the border markers, read live each time so moving a marker moves the
        /// limits.
        /// </summary>
        public float MinPositionX => _leftBorderMarkerTransform.position.x;
        
        public float MaxPositionX => _rightBorderMarkerTransform.position.x;
        
        
        
        // Unity Messages
        // ________________________________________________________________________________________
        private void Awake()
        {
            // Binding in Awake means every controller knows its wave data before any setup or
            // animation call reaches it.
            BindToWaveControllers();
        }

        
        // Public Setup Methods
        // ________________________________________________________________________________________
        public void SetupPreRace(RacePlayerViewData[] playerViewDatas, int minimumEntryScore)
        {
            SetPreRacePanelText(minimumEntryScore);
            
            ShowPreRacePanel();
            
            // Lays out every row instantly, including scores and pirate positions, because no skip
            // flags are passed.
            SetupRaceInternal(playerViewDatas);

            // Only the local lane's flag is hidden, and its index is dropped from
            // _previousFirstPlayersIndices so the flag can animate back in.
            HideLocalPlayerFirstPlaceFlag();

            _previousFirstPlayersIndices.Remove(LOCAL_PLAYER_WAVE_INDEX);
        }
        
        /// <summary>
        /// Enters race state with no transition: instant layout, flags for the current leaders,
        /// then an instant panel hide.
        /// </summary>
        public void SetupRace(RacePlayerViewData[] playerViewDatas)
        {
            SetupRaceInternal(playerViewDatas);
            
            HandleFirstPlaceFlags(playerViewDatas);

            HidePreRacePanel(true);
        }

        
        // Public Animation Methods
        // ________________________________________________________________________________________
        public IPromise AnimatePreRaceToRace(RacePlayerViewData[] playerViewDatas)
        {
            // A fresh promise must exist before the row loop, because
            // AnimateWaveControllerComponents reads this field for each occupied lane.
            _animatePreraceToRacePromise = new Promise();
                    
            if (_animatePreRaceToRaceCoroutine != null) StopCoroutine(_animatePreRaceToRaceCoroutine);
            
            HidePreRacePanel();
            
            // Parking must come first: the parse below skips progress, so the parked position
            // survives and the animation starts from it.
            SendOtherPlayersToRight();
            
            // skipWaveColor and skipProgress leave colours, scores and positions untouched here so
            // the per-row animations below can move them from their current values.
            ParsePlayerDataToViewData(playerViewDatas, true, true);
            
            // Covers every wave row; rows past the lanes only get a colour animation.
            for (int i = 0; i < _waveControllers.Length; i++)
            {
                AnimateWaveControllerComponents(playerViewDatas, i);
            }
            
            HandleFirstPlaceFlags(playerViewDatas);
            
            AnimateGlobalSpeed();
            
            return _animatePreraceToRacePromise;
        }

        /// <summary>
        /// The winner row keeps the normal colour and every other row turns inactive; an index
        /// matching no row turns them all inactive.
        /// </summary>
        public void SetWinner(int winnerIndex)
        {
            for (int i = 0; i < _waveControllers.Length; i++)
            {
                AnimateWinnerLoserWaveColor(i, i == winnerIndex);
            }
        }
        
        /// <summary>
        /// Like SetWinner, but the winner row takes the highlight colour instead of the normal one.
        /// </summary>
        public void AnimateWinningPlayer(int winningPlayerIndex)
        {
            for (int i = 0; i < _waveControllers.Length; i++)
            {
                RaceWaveController waveController = _waveControllers[i];
                
                bool isDarkWave = i % 2 == 0;

                bool isWinningPlayerWave = winningPlayerIndex == i;
            
                HSBColorData waveColor = GetHighlightedOrInactiveWaveColor(isDarkWave, isWinningPlayerWave);
            
                waveController.AnimateWaveColor(waveColor, _waveColorAnimationDuration);
            }
        }

        
        /// <summary>
        /// Only the local lane's score text animates; no pirate moves. The returned promise is the
        /// one from that text animation.
        /// </summary>
        public IPromise UpdatePreRaceProgress(int score)
        {
            RaceWaveController localPlayerWaveController = _waveControllers[LOCAL_PLAYER_WAVE_INDEX];

            IPromise animateLocalPlayerScorePromise = localPlayerWaveController.AnimatePlayerScoreText(score, _pirateProgressAnimationDuration);
            
            AnimateGlobalSpeed();

            return animateLocalPlayerScorePromise;
        }
        
        /// <summary>
        /// Entry i drives wave row i, so the array must not be longer than _waveControllers; null
        /// entries are skipped. All lanes share one completion promise.
        /// </summary>
        public IPromise UpdateRaceProgress(RacePlayerViewData[] playerViewDatas)
        {
            _updateProgressAnimationCompletePromise = new Promise();
            
            for (int i = 0; i < playerViewDatas.Length; i++)
            {
                RacePlayerViewData playerViewData = playerViewDatas[i];

                if (playerViewData == null) continue;

                RaceWaveController playerWaveController = _waveControllers[i];
                    
                playerWaveController.AnimatePlayerScoreText(playerViewData.Score, _pirateProgressAnimationDuration);

                playerWaveController.AnimatePirateProgress(playerViewData.NormalizedScore, _pirateProgressAnimationDuration, 
                    _updateProgressAnimationCompletePromise);
            }
            
            // Flags and the speed curve start along with the lane animations, not after them.
            HandleFirstPlaceFlags(playerViewDatas);
            
            AnimateGlobalSpeed();
            
            return _updateProgressAnimationCompletePromise;
        }

        
        // Wave Color Animation Methods
        // ________________________________________________________________________________________
        private void AnimateWinnerLoserWaveColor(int rowIndex, bool isWinner)
        {
            RaceWaveController waveController = _waveControllers[rowIndex];

            bool isDarkWave = rowIndex % 2 == 0;

            HSBColorData waveColor = GetActiveOrInactiveWaveColor(isDarkWave, isWinner);
            
            waveController.AnimateWaveColor(waveColor, _waveColorAnimationDuration);
        }

        /// <summary>
        /// Animated counterpart of ParsePlayerDataToViewData for one row: rows past the lanes only
        /// change colour, empty lanes also show their pic and score panel, occupied lanes also
        /// animate score and position.
        /// </summary>
        private void AnimateWaveControllerComponents(RacePlayerViewData[] playerViewDatas, int rowIndex)
        {

            // Null when the array is too short or the row lies past the lanes.
            RacePlayerViewData playerData = rowIndex >= playerViewDatas.Length ? null :
                rowIndex < NUMBER_OF_LANES ? playerViewDatas[rowIndex] : null;

            RaceWaveController waveController = _waveControllers[rowIndex];

            bool isRowWithPlayer = IsRowWithPlayer(playerViewDatas, rowIndex, playerData);

            bool isDarkWave = rowIndex % 2 == 0;

            HSBColorData waveColor = GetActiveOrInactiveWaveColor(isDarkWave, isRowWithPlayer);
            
            waveController.AnimateWaveColor(waveColor, _waveColorAnimationDuration);

            if (rowIndex >= NUMBER_OF_LANES) return;

            RaceLeaderboardProfileView profileView = _profileViews[rowIndex];
            
            // Played for empty lanes too; SetRowPlayerState then tells the controller whether the
            // row is occupied.
            profileView.PlayShowPicAnimation();
            
            waveController.SetRowPlayerState(isRowWithPlayer);
            
            waveController.AnimateScorePanelIn();
            
            if (!isRowWithPlayer) return;

            waveController.AnimatePlayerScoreText(playerData.Score, _pirateProgressAnimationDuration);

            waveController.AnimatePirateProgress(playerData.NormalizedScore, _pirateProgressAnimationDuration,
                _animatePreraceToRacePromise);
        }

        
        // Global Speed Animation
        // ________________________________________________________________________________________
        private void AnimateGlobalSpeed()
        {
            // Restarting means back-to-back updates replay the curve from its start and never run
            // two coroutines that both write _globalSpeedNormalized.
            if (_animateGlobalSpeedCoroutine != null)
                StopCoroutine(_animateGlobalSpeedCoroutine);

            _animateGlobalSpeedCoroutine = StartCoroutine(AnimateGlobalSpeedCoroutine());
        }

        private void HideLocalPlayerFirstPlaceFlag()
        {
            _waveControllers[LOCAL_PLAYER_WAVE_INDEX].AnimateFirstPlaceFlagOut();
        }

        /// <summary>
        /// Flags every lane whose score equals the highest present score, so ties share the flag.
        /// Example: scores 10, 30, null, 30, 5 with previous flags {1} give max 30 and current {1,
        /// 3}: lane 3 animates in, lane 1 stays, and none animate out. Because maxScore starts at
        /// 0, if every present score is 0 then every present lane is flagged.
        /// </summary>
        private void HandleFirstPlaceFlags(RacePlayerViewData[] playerViewDatas)
        {
            long maxScore = 0;
            
            List<int> currentFirstPlayersIndices = new List<int>();

            for (int i = 0; i < playerViewDatas.Length; i++)
            {
                RacePlayerViewData playerViewData = playerViewDatas[i];
                
                if (playerViewData == null) continue;

                maxScore = Mathf.Max((int)maxScore , playerViewData.Score);
            }
            
            for (int i = 0; i < playerViewDatas.Length; i++)
            {
                RacePlayerViewData playerViewData = playerViewDatas[i];

                if (playerViewData == null) continue;
                
                if (playerViewData.Score == maxScore)
                {
                    // Add to current list
                    currentFirstPlayersIndices.Add(i);
                    
                    // Wasn't in previous list, meaning it's a new first player, animate in flag
                    if (_previousFirstPlayersIndices.Contains(i)) continue;
                    
                    _waveControllers[i].AnimateFirstPlaceFlagIn();
                }
            }
            
            // Look inside of the first player list. Find players still displaying the first place flag
            // needing it hidden
            for (int i = 0; i < _previousFirstPlayersIndices.Count; i++)
            {
                int playerIndex = _previousFirstPlayersIndices[i];

                if (currentFirstPlayersIndices.Contains(playerIndex)) continue;
                
                _waveControllers[playerIndex].AnimateFirstPlaceFlagOut();
            }
            
            // Replaced rather than merged, so the next call compares against exactly this call's
            // leaders.
            _previousFirstPlayersIndices = currentFirstPlayersIndices;
        }
        
        private void SetPreRacePanelText(int minimumEntryScore)
        {
            _preRacePanelText.text = string.Format(_preRacePanelTextFormat, minimumEntryScore);
        }
        
        
        // Pre-Race Panel
        // ________________________________________________________________________________________
        private void ShowPreRacePanel(bool instant = false)
        {
            // Defaults to the animated trigger; true selects the instant one.
            string triggerName = instant ? PRERACE_PANEL_SHOW_INSTANT_TRIGGER_NAME : PRERACE_PANEL_SHOW_TRIGGER_NAME;
            
            _preRacePanelAnimator.TrySetTrigger(triggerName);
        }

        private void HidePreRacePanel(bool instant = false)
        {
            string triggerName = instant ? PRERACE_PANEL_HIDE_INSTANT_TRIGGER_NAME : PRERACE_PANEL_HIDE_TRIGGER_NAME;
            
            _preRacePanelAnimator.TrySetTrigger(triggerName);
        }
        
        // Internal Animation Methods (coroutines)
        // ________________________________________________________________________________________
        private IEnumerator AnimateGlobalSpeedCoroutine()
        {
            // normalizedTime runs from 0 towards 1 across the duration, for example 0.5 s into a 2
            // s duration gives 0.25. A zero duration skips the loop, so there is no division by
            // zero.
            float startTime = Time.time;

            float endTime = Time.time + _pirateProgressAnimationDuration;
            
            while (Time.time < endTime)
            {
                float normalizedTime = (Time.time - startTime) / _pirateProgressAnimationDuration;

                _globalSpeedNormalized = _globalSpeedAnimationCurve.Evaluate(normalizedTime);
                
                yield return null;
            }

            // Reset to 0 after the last frame, whatever the curve's final value is.
            _globalSpeedNormalized = 0;
        }
        
        // Private Methods
        // ________________________________________________________________________________________
        private void SetupRaceInternal(RacePlayerViewData[] racePlayerViewDatas)
        {
            ParsePlayerDataToViewData(racePlayerViewDatas);
        }
        
        /// <summary>
        /// Sets rows instantly from data. skipWaveColor leaves colours to a later animation, and
        /// skipProgress leaves score and pirate position untouched, as AnimatePreRaceToRace needs.
        /// </summary>
        private void ParsePlayerDataToViewData(RacePlayerViewData[] playerDatas, bool skipWaveColor = false, bool skipProgress = false)
        {
            for (int i = 0; i < _waveControllers.Length; i++)
            {
                // Same null rule as AnimateWaveControllerComponents: past the array or past the
                // lanes, the row has no player.
                RacePlayerViewData playerData = i >= playerDatas.Length ? null :
                    i < NUMBER_OF_LANES ? playerDatas[i] : null;

                RaceWaveController waveController = _waveControllers[i];
                
                RaceLeaderboardProfileView profileView = i < NUMBER_OF_LANES ?
                    _profileViews[i] : null;

                bool isDarkWave = i % 2 == 0;

                bool isRowWithPlayer = IsRowWithPlayer(playerDatas, i, playerData);
                
                HSBColorData waveColor = GetActiveOrInactiveWaveColor(isDarkWave, isRowWithPlayer);

                if (!skipWaveColor) waveController.SetWaveColor(waveColor);
                
                // Rows past the lanes get only a colour.
                if (i >= NUMBER_OF_LANES) continue;

                waveController.SetRowPlayerState(isRowWithPlayer);

                if (profileView != null)
                    profileView.SetPicVisiblity(isRowWithPlayer);

                if (!isRowWithPlayer) continue;
                
                // Sprites and the score panel are set even when skipProgress is true, so animated
                // entries already show the right faces.
                SetProfileSpriteAtIndex(i, playerData.ProfilePic);
                
                waveController.SetPirateSprite(playerData.AvatarinBucket);
                
                waveController.AnimateScorePanelIn();

                // When skipProgress is false, the stored score, the score text and the pirate
                // position are all set at once with no animation.
                if (!skipProgress)
                {
                    waveController.SetPlayerScore(playerData.Score);
                    waveController.SetPlayerScoreText(playerData.Score);
                    waveController.SetPirateProgress(playerData.NormalizedScore);
                }
            }
        }
        
        // Given the proper data, determine whether there's someone in this row
        private static bool IsRowWithPlayer(RacePlayerViewData[] playerDatas, int rowIndex, RacePlayerViewData playerData)
        {
            bool isRowWithPlayer = false;
                
            // The first row past the lanes mirrors lane 4: it counts as occupied when entry 4
            // exists and is non-null. For example, with five entries and entry 4 set, row 5 takes
            // the active colour. Callers pass null for rows further out, so those stay inactive.
            if (rowIndex == NUMBER_OF_LANES)
            {
                if (NUMBER_OF_LANES - 1 < playerDatas.Length)
                    isRowWithPlayer = playerDatas[NUMBER_OF_LANES - 1] != null;
            }
            else
                isRowWithPlayer = playerData != null;

            return isRowWithPlayer;
        }
        

        /// <summary>
        /// Occupied rows get the normal colour and empty ones the inactive colour, in the dark or
        /// light set depending on row parity.
        /// </summary>
        private HSBColorData GetActiveOrInactiveWaveColor(bool isDarkWave, bool isRowWithPlayer)
        {
            HSBColorData darkWaveColorData = isRowWithPlayer ? _darkWaveNormalColorData : _darkWaveInactiveColorData;
            
            HSBColorData lightWaveColorData = isRowWithPlayer ? _lightWaveNormalColorData : _lightWaveInactiveColorData;

            HSBColorData waveColorData = isDarkWave ? darkWaveColorData : lightWaveColorData;
            
            return waveColorData;
        }
        
        /// <summary>
        /// The winner row gets the highlight colour and every other row the inactive colour, in the
        /// dark or light set depending on row parity.
        /// </summary>
        private HSBColorData GetHighlightedOrInactiveWaveColor(bool isDarkWave, bool isWinningPlayerWave)
        {
            HSBColorData darkWaveColorData = isWinningPlayerWave ? 
                _darkWaveHighlightColorData : _darkWaveInactiveColorData;
            
            HSBColorData lightWaveColorData =  isWinningPlayerWave ? 
                    _lightWaveHighlightColorData : _lightWaveInactiveColorData;

            HSBColorData waveColorData = isDarkWave ? darkWaveColorData : lightWaveColorData;
            
            return waveColorData;
        }

        private void SetProfileSpriteAtIndex(int playerIndex, Sprite profileSprite)
        {
            RaceLeaderboardProfileView leaderboardView = _profileViews[playerIndex];
            
            leaderboardView.SetProfileSprite(profileSprite);
        }

        /// <summary>
        /// Pairs controller i with WaveDatas[i], so WaveDatas needs at least as many entries as
        /// there are controllers.
        /// </summary>
        private void BindToWaveControllers()
        {
            for (int i = 0; i < _waveControllers.Length; i++)
            {
                RaceWaveController waveController = _waveControllers[i];
                
                RaceWaveData waveData = _raceViewData.WaveDatas[i];

                waveController.BindToMainView(this, waveData, i == LOCAL_PLAYER_WAVE_INDEX);
            }
        }

        /// <summary>
        /// Visits lanes 0 to NUMBER_OF_LANES - 1 except the local lane, whether or not a player is
        /// there.
        /// </summary>
        private void SendOtherPlayersToRight()
        {
            for (int i = 0; i < NUMBER_OF_LANES; i++)
            {
                if (i == LOCAL_PLAYER_WAVE_INDEX) continue;

                RaceWaveController raceWaveController = _waveControllers[i];
                
                raceWaveController.SetPirateProgress(OUTSIDE_RIGHT_BORDER_PROGRESS);
            }
        }
    }
}
