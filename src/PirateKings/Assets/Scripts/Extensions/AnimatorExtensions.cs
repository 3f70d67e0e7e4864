using UnityEngine;

namespace PirateKings.Assets.Scripts.Extensions
{
    /// <summary>
    /// Animator parameter setters that do nothing and return false when the Animator is missing,
    /// inactive or has no controller, and whether a state is still playing.
    /// </summary>
    public static class AnimatorExtensions
    {
        public static bool TrySetTrigger(this Animator animator, string name)
        {
            if (!CanSet(animator))
            {
                return false;
            }

            animator.SetTrigger(name);
            return true;
        }

        public static bool TrySetBool(this Animator animator, string name, bool value)
        {
            if (!CanSet(animator))
            {
                return false;
            }

            animator.SetBool(name, value);
            return true;
        }

        public static bool TrySetInt(this Animator animator, string name, int value)
        {
            if (!CanSet(animator))
            {
                return false;
            }

            animator.SetInteger(name, value);
            return true;
        }

        public static bool TrySetFloat(this Animator animator, string name, float value)
        {
            if (!CanSet(animator))
            {
                return false;
            }

            animator.SetFloat(name, value);
            return true;
        }

        /// <summary>
        /// Whether the animator is still in the state and has not yet played it to its end.
        /// </summary>
        public static bool IsPlaying(this Animator animator, string stateName)
        {
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            return info.IsName(stateName) && info.normalizedTime < 1f;
        }

        private static bool CanSet(Animator animator)
        {
            return animator != null && animator.isInitialized && animator.runtimeAnimatorController != null;
        }
    }
}
