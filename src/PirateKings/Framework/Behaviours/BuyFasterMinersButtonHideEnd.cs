using System;
using MideRel.Extensions;
using UnityEngine;

namespace PirateKings.Framework.Behaviours
{
    /// <summary>
    /// On the claim bar's hide-purchase-button state: tells when the button is gone.
    /// </summary>
    public class BuyFasterMinersButtonHideEnd : StateMachineBehaviour
    {
        public event Action ButtonIsHidden;

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            ButtonIsHidden.SafeInvoke();
        }
    }
}
