using System;
using System.Collections;
using MideRel.Logs;
using Newtonsoft.Json;

namespace MideRel
{
    /// <summary>
    /// JSON through Newtonsoft.Json. Failures are logged and give null (or default), never throw.
    /// </summary>
    public static class JsonUtil
    {
        public static string Serialize(object data)
        {
            try
            {
                return JsonConvert.SerializeObject(data);
            }
            catch (Exception e)
            {
                JellyLog.Log("JsonUtil.Serialize: {0}", LogLevelType.Error, e.Message);
                return null;
            }
        }

        public static T Deserialize<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception e)
            {
                JellyLog.Log("JsonUtil.Deserialize<{0}>: {1}", LogLevelType.Error, typeof(T).Name, e.Message);
                return default(T);
            }
        }

        /// <summary>
        /// Coroutine form: the callback gets the parsed data, or default when the text does not parse.
        /// </summary>
        public static IEnumerator LoadJsonData<T>(string json, Action<T> callback)
        {
            T data = Deserialize<T>(json);
            if (callback != null)
            {
                callback(data);
            }

            yield break;
        }
    }
}
