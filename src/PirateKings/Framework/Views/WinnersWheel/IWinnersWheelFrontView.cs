/*
 * Front view of the winners wheel bar: timer text, icon setup, progress and flip animations, and a
 * click event on the progress bar. Every Play method except PlayFlipToBackAnimation returns a
 * promise, as does SwapWinnersWheel. Progress moves between two float values.
 */
using System;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using RSG;
using UnityEngine;

namespace PirateKings.Framework.Views.WinnersWheel
{
    public interface IWinnersWheelFrontView
    {
        bool IsFacingFront { get; }

        void SetTimerText(string timeRemainingInSeconds);

        void SetupWinnersWheelBarWithIcon(WinnersWheelWithIconData data, Camera cameraUi);

        IPromise SwapWinnersWheel(WinnersWheelWithIconData swapFrom, WinnersWheelWithIconData swapTo);

        IPromise PlayUpdateProgress(float fromValue, float toValue,
            WinnersWheelParticlesAmountType particlesAmountType);

        IPromise PlayFullBarAnimation();

        IPromise PlayShowAnimation();

        IPromise PlayHideAnimation();

        IPromise PlayFlipToFrontAnimation();
        void PlayFlipToBackAnimation();
        void SetIconSaturated(bool isSaturated);

        event Action ProgressBarClicked;
    }
}
