/*
 * One-item tuple declared in namespace System, holding a single read-only value set by its
 * constructor.
 */
namespace System
{
    public class Tuple<T1>
    {
        public readonly T1 Item1;

        public Tuple(T1 item1)
        {
            Item1 = item1;
        }
    }
}
