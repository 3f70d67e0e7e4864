/*
 * Provides two dictionary helpers. One rewrites every float value in an object-valued dictionary
 * as a double, in place. The other adds a key only when it is absent and otherwise logs an error
 * through Debugger instead of throwing.
 */
using PirateKings.Assets.Scripts.Utils;
using System.Collections.Generic;

namespace MideRel.Extensions
{
    public static class DictionaryExtentions
    {
        public static void FloatsToDoubles<T>(this Dictionary<T, object> dictionary)
        {
            // Float entries are collected in a second dictionary first, because removing or adding
            // keys while enumerating the original would throw InvalidOperationException.
            var helperDictionary = new Dictionary<T, object>();
            foreach (var keyValue in dictionary)
            {
                if (keyValue.Value is float)
                {
                    helperDictionary.Add(keyValue.Key, keyValue.Value);
                }
            }

            foreach (var keyValue in helperDictionary)
            {
                dictionary.Remove(keyValue.Key);
                // A boxed float must be unboxed as float before it is widened; casting the object
                // straight to double would throw InvalidCastException. For example, 0.1f becomes
                // 0.100000001490116 as a double.
                dictionary.Add(keyValue.Key, (double)(float)keyValue.Value);
            }
        }

        /// <summary>
        /// On a duplicate key the existing value is kept and the new value is dropped.
        /// </summary>
        public static void SafeAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (!dictionary.ContainsKey(key))
                dictionary.Add(key, value);
            else
            {
                Debugger.Log(string.Format("This key {0} already exists in the dictionary", key), Debugger.LogLevelType.Error, LogEntryCategory.System);
            }
        }
        /// <summary>
        /// Behaves the same for any IDictionary; a Dictionary argument binds to the more specific
        /// overload above.
        /// </summary>
        public static void SafeAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (!dictionary.ContainsKey(key))
                dictionary.Add(key, value);
            else
            {
                Debugger.Log(string.Format("This key {0} already exists in the dictionary", key), Debugger.LogLevelType.Error, LogEntryCategory.System);
            }
        }

    }
}
