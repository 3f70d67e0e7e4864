/*
 * Specialises WaitForFrameCount with a fixed count of one.
 */
namespace MideRel.Coroutines.Yields.ConcereteYields
{
	public class WaitForFrame : WaitForFrameCount
	{
		public WaitForFrame() : base(1)
		{
		}
	}
}
