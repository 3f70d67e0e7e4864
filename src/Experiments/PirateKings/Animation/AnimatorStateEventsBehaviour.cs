using System;
using UnityEngine;

namespace Experiments.PirateKings.Animation
{
    /// <summary>
    /// State machine behaviour that reports every state the Animator enters and leaves.
    /// </summary>
    public class AnimatorStateEventsBehaviour : StateMachineBehaviour
    {
        public event Action<AnimatorStateInfo> StateEntered;
        public event Action<AnimatorStateInfo> StateExited;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            StateEntered?.Invoke(stateInfo);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            StateExited?.Invoke(stateInfo);
        }
    }
}
