using System;

namespace Experiments.PirateKings.Animation
{
    /// <summary>
    /// Callbacks for entering and leaving one named Animator state; either may be null.
    /// </summary>
    public class AnimatorEventTriggerData
    {
        public AnimatorEventTriggerData(string stateName, Action onEnter, Action onExit = null)
        {
            StateName = stateName;
            OnEnter = onEnter;
            OnExit = onExit;
        }

        public string StateName { get; private set; }
        public Action OnEnter { get; private set; }
        public Action OnExit { get; private set; }
    }
}
