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

        public void ReportCannonballShot()
        {
            CannonballShot?.Invoke();
        }
    }
}
