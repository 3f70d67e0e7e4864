/*
 * Generic counterpart of the plain wrapper: it stores the enumerator the same way, and can also
 * subscribe a value callback to GotValue when constructed.
 */
using MideRel.Coroutines.Yields;
using System;
using System.Collections;

namespace MideRel.Coroutines
{
    public class JellyCoroutine<T> : JBYieldInstruction<T>
    {
        public JellyCoroutine(IEnumerator coroutine, Action<T> valueCallback)
        {
            this.Current = Coroutine = coroutine;
            GotValue += valueCallback;
        }

        /// <summary>
        /// Without a callback, listeners can still attach to GotValue later, as the yielder's
        /// StartCoroutine does.
        /// </summary>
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
