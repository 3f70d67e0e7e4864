using System;
using MideRel.Extensions;
using UnityEngine;

namespace PirateKings.Framework.Behaviours
{
    /// <summary>
    /// On the claim bar's hidden state: tells when the bar enters it and when it leaves.
    /// </summary>
    public class ClaimBarHiddenBehaviour : StateMachineBehaviour
    {
        public event Action StateEntered;
        public event Action StateExited;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            StateEntered.SafeInvoke();
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            StateExited.SafeInvoke();
        }
    }
}
