/*
 * Drives the build-island screen: cash and progress bars, goal text, input locking and an
 * out-of-cash popup. Cash uses long amounts, and SetProgressBar, unlike InitProgressBar, returns a
 * promise that callers can wait on.
 */
using System;
using RSG;

namespace PirateKings.Framework.Managers.Missions.BuildIsland
{
    public interface IBuildIslandUiManager
    {
        event Action BackButtonClicked;

        void InitCashBar(long cashAmount);
        void UpdateCashBar(long cashAmount);

        void LockInput();
        void UnlockInput();

        void InitProgressBar(int current, int maximum);

        IPromise SetProgressBar(int current, int maximum);

        void InitGoalText(string text);

        void ShowOutOfCashPopup();
    }
}
