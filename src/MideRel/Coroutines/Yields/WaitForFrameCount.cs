/*
 * Counts frames by yielding null once per step. For 3, MoveNext returns true three times and the
 * fourth call ends with Finished; 0 or less finishes on the first call.
 */
using System.Collections;

namespace MideRel.Coroutines.Yields
{
    /// <summary>
    /// Waits the given number of frames.
    /// </summary>
    public class WaitForFrameCount : JBYieldInstruction
    {
        private readonly int _frames;

        public WaitForFrameCount(int frames)
        {
            _frames = frames;
        }

        protected override IEnumerator GetCoroutineFunction()
        {
            for (int i = 0; i < _frames; i++)
            {
                yield return null;
            }
        }
    }
}
