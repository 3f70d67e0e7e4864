using System.Collections.Generic;
using UnityEngine;

namespace MideRel.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// A new list of the items in random order (Fisher-Yates); the source is left as it was.
        /// </summary>
        public static List<T> RandomShuffle<T>(this IEnumerable<T> _this)
        {
            var shuffled = new List<T>(_this);
            for (int i = shuffled.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                T tmp = shuffled[i];
                shuffled[i] = shuffled[j];
                shuffled[j] = tmp;
            }
            return shuffled;
        }
    }
}
