/*
 * Null-or-empty checks for strings and for any sequence, with null counting as empty.
 */
using System.Collections.Generic;

namespace MideRel.Extensions
{
    public static class CollectionExtensions
    {
        public static bool IsNullOrEmpty(this string _this)
        {
            return string.IsNullOrEmpty(_this);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> _this)
        {
            if (_this == null)
            {
                return true;
            }

            // A collection answers from Count without enumerating. Any other sequence is started
            // and checked for a first element, so a lazy query runs up to that element, and its
            // enumerator is then disposed.
            var collection = _this as ICollection<T>;
            if (collection != null)
            {
                return collection.Count == 0;
            }

            using (var enumerator = _this.GetEnumerator())
            {
                return !enumerator.MoveNext();
            }
        }
    }
}
