using System;

namespace MideRel.Coroutines.Yields
{
    /// <summary>
    /// A yield instruction whose routine hands back values: each yielded T raises GotValue.
    /// </summary>
    public abstract class JBYieldInstruction<T> : JBYieldInstruction
    {
        public event Action<T> GotValue;

        protected override void OnYielded(object value)
        {
            if (value is T && GotValue != null)
            {
                GotValue((T)value);
            }
        }
    }
}
