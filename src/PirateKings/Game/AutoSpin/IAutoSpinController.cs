/*
 * Controls auto spin. SetupController takes the login response, StartAutoSpin and StopAutoSpin
 * drive it, and events report setup, start, stop, enabling and disabling. IsAutoSpinActiveUserCtrl
 * and TotalAutoSpinUsed can be set, unlike the other flags, and the ignition timings are floats in
 * seconds.
 */
using System;

namespace PirateKings.Game.AutoSpin
{
    public interface IAutoSpinController
    {
        event Action SetupCompleteEvent;
        event Action OnStart;
        event Action OnStop;
        event Action OnEnabled;
        event Action OnDisabled;

        bool  AutoSpinFeatureFlagEnabled { get; }
        bool  IsZeroSpinContinue         { get; }
        float PreIgnitionTimeSecs        { get; }
        float IgnitionTimeSecs           { get; }
        float FullIgnitionTimeSecs       { get; }
        int   AutospinMinIsland          { get; }

        bool HasShownTutorialPopup   { get; }
        bool IsShowTutorialPopupFlag { get; }
        bool IsAutoSpinActiveUserCtrl { get; set; }
        bool IsAutoSpinActive         { get; }
        bool IsAutoSpinRunning        { get; }
        bool IsMinIslandLevelAchieved { get; }
        int  TotalAutoSpinUsed        { get; set; }

        void SetupController(LoginResponse loginResponse);
        void StartAutoSpin();
        /// <summary>
        /// The bool marks stops requested by the user.
        /// </summary>
        void StopAutoSpin(bool isStoppedByUser);
        void ShowAutoSpinTutorialPopup(bool isLocked, Action onClose = null);
    }
}
