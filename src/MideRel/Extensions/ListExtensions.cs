/*
 * Adds List<T> helpers that read or remove the first, last or a random element, each returning
 * default(T) instead of throwing when the list is empty, so callers can't tell an empty list from
 * a stored default value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MideRel.Extensions
{
    public static class ListExtensions
    {
        public static int GetIndexOf<T>(this List<T> _this, T item)
        {
            // Delegates to List.IndexOf, so an absent item gives -1 and equality uses the element
            // type's default comparer.
            return _this.IndexOf(item);
        }

        public static T GetRandom<T>(this List<T> _this)
        {
            if (_this.Count == 0)
                return default(T);

            // The int overload of UnityEngine.Random.Range excludes its upper bound, so a list of
            // Count 3 yields index 0, 1 or 2.
            return _this[Random.Range(0, _this.Count)];;
        }
        public static T PopRandom<T>(this List<T> _this)
        {
            if (_this.Count == 0)
                return default(T);

            int randomIndex = Random.Range(0, _this.Count);
            T tmp = _this[randomIndex];
            _this.RemoveAt(randomIndex);
            return tmp;
        }
        public static T GetFirst<T>(this List<T> _this)
        {
            if (_this.Count == 0)
                return default(T);
            return _this[0];
        }
        public static T PopFirst<T>(this List<T> _this)
        {
            if (_this.Count == 0)
                return default(T);
            T tmp = _this[0];
            // Removing index 0 shifts every remaining element down by one, so the cost grows with
            // the list's length.
            _this.RemoveAt(0);;
            return tmp;
        }
        public static T GetLast<T>(this List<T> _this)
        {
            if (_this.Count == 0)
                return default(T);
            return _this[_this.Count - 1];
        }
        public static T PopLast<T>(this List<T> _this)
        {
            if (_this.Count == 0)
                return default(T);
            T tmp = _this[_this.Count - 1];
            _this.RemoveAt(_this.Count - 1);;
            return tmp;
        }
    }
}
