/*
 * Wraps a plain IEnumerator as a yield instruction, storing it as both the initial Current value
 * and the coroutine returned from GetCoroutineFunction.
 */
using MideRel.Coroutines.Yields;
using System.Collections;

namespace MideRel.Coroutines
{
    public class JellyCoroutine : JBYieldInstruction
    {
        public JellyCoroutine(IEnumerator coroutine)
        {
            this.Current = Coroutine = coroutine;
        }

        protected override IEnumerator GetCoroutineFunction()
        {
            return Coroutine;
        }
    }
}
