/*
 * Combines promises into one that succeeds with the original array once every promise has settled,
 * whether it succeeded or failed.
 */
namespace Nortaria {
    namespace Promises {
		public static class PromiseUtil
		{
			public static Promise<System.Collections.Generic.ICollection<Promise>> WaitAll(params Promise[] subpromises){
				Promise<System.Collections.Generic.ICollection<Promise>> waiter = new Promise<System.Collections.Generic.ICollection<Promise>> ();

				// All callbacks share this countdown through the closure. For example, with three
				// promises it reaches 0 on the third result.
				int waits = subpromises.Length;
				// With no promises nothing would ever decrement the count, so the waiter succeeds
				// at once.
				if (waits == 0) {
					waiter.Succeed (subpromises);
					return waiter;
				}
				foreach (Promise pro in subpromises) {
					pro.WhenAnyResult (delegate() {
						waits--;
						if (waits == 0) {
							waiter.Succeed (subpromises);
						}
					});
				}
				return waiter;
			}
		}
    }
}
