/*
 * Senders call a Report method when an animation reaches its point, and the event of matching name
 * is raised for listeners. Only the powerup-bottle report carries data: the bottle animation state
 * that completed.
 */
using System;
using PirateKings.Assets.Scripts.Game.AnimationBehaviours.Powerups;

namespace PirateKings.Game.Events
{
    /// <summary>
    /// Animation milestones that services wait for.
    /// </summary>
    public interface IPirateKingsAnimationsEventBus
    {
        /// <summary>
        /// Carries which bottle animation state finished, so a listener can tell one completed
        /// state from another.
        /// </summary>
        event Action<PowerupBottleAnimationState> PowerupAnimationStateCompleted;
        event Action WheelSwitchAnimationStarted;
        event Action WheelSwitchAnimationEnded;
        event Action GoldenWedgeAnimationEnded;
        event Action BuildIslandItemAnimationCompleted;
        event Action CannonballShot;

        void ReportPowerupAnimationStateCompleted(PowerupBottleAnimationState state);
        void ReportWheelSwitchAnimationStarted();
        void ReportWheelSwitchAnimationEnded();
        void ReportGoldenWedgeAnimationEnded();
        void ReportBuildIslandItemAnimationCompleted();
        void ReportCannonballShot();
    }
}
