/*
 * Relays animation milestones from whoever calls a Report method to every subscriber of the
 * matching event. Only the powerup bottle event carries data, the state that just finished. Each
 * Report method raises its event only when someone has subscribed, so reporting with no listeners
 * does nothing. Subscribers run synchronously inside the Report call, in the order they
 * subscribed, before the Report method returns.
 */
using System;
using PirateKings.Assets.Scripts.Game.AnimationBehaviours.Powerups;

namespace PirateKings.Game.Events
{
    public class PirateKingsAnimationsEventBus : IPirateKingsAnimationsEventBus
    {
        public event Action<PowerupBottleAnimationState> PowerupAnimationStateCompleted;
        public event Action WheelSwitchAnimationStarted;
        public event Action WheelSwitchAnimationEnded;
        public event Action GoldenWedgeAnimationEnded;
        public event Action BuildIslandItemAnimationCompleted;
        public event Action CannonballShot;

        public void ReportPowerupAnimationStateCompleted(PowerupBottleAnimationState state)
        {
            PowerupAnimationStateCompleted?.Invoke(state);
        }

        public void ReportWheelSwitchAnimationStarted()
        {
            WheelSwitchAnimationStarted?.Invoke();
        }

        public void ReportWheelSwitchAnimationEnded()
        {
            WheelSwitchAnimationEnded?.Invoke();
        }

        public void ReportGoldenWedgeAnimationEnded()
        {
            GoldenWedgeAnimationEnded?.Invoke();
        }

        public void ReportBuildIslandItemAnimationCompleted()
        {
            BuildIslandItemAnimationCompleted?.Invoke();
        }

        public void ReportCannonballShot()
        {
            CannonballShot?.Invoke();
        }
    }
}
