using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// Plain web downloads as coroutines.
    /// </summary>
    public static class WWWUtil
    {
        /// <summary>
        /// The callback gets the page's text, or null when the download failed or took longer than
        /// timeoutInSeconds.
        /// </summary>
        public static IEnumerator LoadTextFromWeb(string address, Action<string> callback, float timeoutInSeconds)
        {
            using (var request = UnityWebRequest.Get(address))
            {
                request.timeout = Mathf.CeilToInt(timeoutInSeconds);
                yield return request.SendWebRequest();

                var failed = request.isNetworkError || request.isHttpError;
                if (failed)
                {
                    Debug.LogWarning("WWWUtil: " + address + " failed: " + request.error);
                }

                if (callback != null)
                {
                    callback(failed ? null : request.downloadHandler.text);
                }
            }
        }
    }
}
