/*
 * SetupController copies the feature flag, the timings (converted from milliseconds to seconds),
 * the minimum island and the tutorial flag from the login variables. It also decides whether the
 * player's island level qualifies, so IsAutoSpinActive stays false until it has run.
 * IsAutoSpinActive needs the flag, the level and the user toggle together. Start and stop change
 * IsAutoSpinRunning and raise OnStart or OnStop only on a real change. The user toggle raises
 * OnEnabled or OnDisabled only when its value changes.
 */
using System;
using MideRel;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using UnityEngine;

namespace PirateKings.Game.AutoSpin
{
    /// <summary>
    /// Keeps the wheel spinning by itself while the player lets it: the wheel spins again after
    /// each spin while it runs. The login response's variables set it up.
    /// </summary>
    public class AutoSpinController : IAutoSpinController
    {
        public event Action SetupCompleteEvent;
        public event Action OnStart;
        public event Action OnStop;
        public event Action OnEnabled;
        public event Action OnDisabled;

        private bool _isAutoSpinActiveUserCtrl;

        public bool AutoSpinFeatureFlagEnabled { get; private set; }
        public bool IsZeroSpinContinue { get; private set; }
        public float PreIgnitionTimeSecs { get; private set; }
        public float IgnitionTimeSecs { get; private set; }
        public float FullIgnitionTimeSecs { get; private set; }
        public int AutospinMinIsland { get; private set; }
        public bool HasShownTutorialPopup { get; private set; }
        public bool IsShowTutorialPopupFlag { get; private set; }
        public bool IsAutoSpinRunning { get; private set; }
        public bool IsMinIslandLevelAchieved { get; private set; }
        public int TotalAutoSpinUsed { get; set; }

        public bool IsAutoSpinActiveUserCtrl
        {
            get { return _isAutoSpinActiveUserCtrl; }
            set
            {
                // Setting the value it already holds raises nothing.
                if (_isAutoSpinActiveUserCtrl == value)
                {
                    return;
                }

                _isAutoSpinActiveUserCtrl = value;
                if (value)
                {
                    OnEnabled?.Invoke();
                }
                else
                {
                    OnDisabled?.Invoke();
                }
            }
        }

        public bool IsAutoSpinActive
        {
            // Example: flag on and island level 5 with a minimum of 3, but the toggle off, gives
            // false, and StartAutoSpin then does nothing.
            get { return AutoSpinFeatureFlagEnabled && IsMinIslandLevelAchieved && IsAutoSpinActiveUserCtrl; }
        }

        public void SetupController(LoginResponse loginResponse)
        {
            ClientABVariables variables = loginResponse.Variables;
            AutoSpinFeatureFlagEnabled = variables.auto_spin_enabled;
            IsZeroSpinContinue = variables.autospin_zero_spin_continue;
            // Milliseconds to seconds, e.g. 1500 becomes 1.5.
            PreIgnitionTimeSecs = variables.autospin_pre_ignition_time_ms / 1000f;
            IgnitionTimeSecs = variables.autospin_ignition_time_ms / 1000f;
            FullIgnitionTimeSecs = variables.autospin_full_ignition_time_ms / 1000f;
            AutospinMinIsland = variables.autospin_min_island;
            IsShowTutorialPopupFlag = variables.autospin_show_tutorial_popup;
            // No island image counts as not reached; the check is made only here, at setup.
            IsMinIslandLevelAchieved = loginResponse.PlayerIslandImage != null && loginResponse.PlayerIslandImage.Level >= AutospinMinIsland;
            Debugger.Log("AutoSpinController set up, feature on: " + AutoSpinFeatureFlagEnabled);
            SetupCompleteEvent?.Invoke();
        }

        public void StartAutoSpin()
        {
            // Ignored when not allowed or already running, so TotalAutoSpinUsed counts real starts
            // rather than calls.
            if (!IsAutoSpinActive || IsAutoSpinRunning)
            {
                return;
            }

            IsAutoSpinRunning = true;
            TotalAutoSpinUsed++;
            OnStart?.Invoke();
        }

        public void StopAutoSpin(bool isStoppedByUser)
        {
            if (!IsAutoSpinRunning)
            {
                return;
            }

            IsAutoSpinRunning = false;
            if (isStoppedByUser)
            {
                // A stop by the user also clears the toggle, raising OnDisabled before OnStop;
                // another kind of stop keeps the toggle, so a later StartAutoSpin can run again.
                IsAutoSpinActiveUserCtrl = false;
            }
            OnStop?.Invoke();
        }

        public void ShowAutoSpinTutorialPopup(bool isLocked, Action onClose = null)
        {
            // Marked as shown before the popup opens, whatever the player does with it.
            HasShownTutorialPopup = true;
            string unlockMessage = string.Format(PirateKingStrings.AutoSpin.UnlockFormat, AutospinMinIsland);
            // The three phases are summed back into whole milliseconds, e.g. 0.5 + 1.0 + 0.25 s
            // gives 1750.
            int ignitionTime = Mathf.RoundToInt((PreIgnitionTimeSecs + IgnitionTimeSecs + FullIgnitionTimeSecs) * 1000f);
            JellyServiceLocator.GameplayContext.GetInstance<IPopupManager>().ShowPopup(PopupNamesType.AutoSpinTutorial, new AutoSpinTutorialPopupData(isLocked, unlockMessage, ignitionTime, onClose));
        }
    }
}
