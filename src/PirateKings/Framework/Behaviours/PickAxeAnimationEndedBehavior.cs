using System;
using MideRel.Extensions;
using UnityEngine;

namespace PirateKings.Framework.Behaviours
{
    /// <summary>
    /// On the faster-miners pick-axe state: tells when the animation leaves it.
    /// </summary>
    public class PickAxeAnimationEndedBehavior : StateMachineBehaviour
    {
        public event Action PickAxeAnimationEnded;

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            PickAxeAnimationEnded.SafeInvoke();
        }
    }
}
