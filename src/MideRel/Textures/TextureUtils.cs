/*
 * Downloads an image inside a coroutine and decodes it into a new texture. The callback runs once,
 * with the texture and true, or with the fallback and false.
 */
using System;
using System.Collections;
using MideRel.Extensions;
using UnityEngine;
using UnityEngine.Networking;

namespace MideRel.Textures
{
    /// <summary>
    /// Downloads an image; on any failure the callback gets the fallback texture and false.
    /// </summary>
    public class TextureUtils : ITextureUtils
    {
        public IEnumerator LoadTextureFromUrl(string url, Action<Texture2D, bool> callback, float timeoutSeconds = 5f, Texture2D fallbackTexture = null)
        {
            using (UnityWebRequest request = UnityWebRequest.Get(url))
            {
                // The request timeout is in whole seconds, so it is rounded up: 2.5 becomes 3 and
                // 0.2 becomes 1.
                request.timeout = Mathf.CeilToInt(timeoutSeconds);
                yield return request.SendWebRequest();

                // The 2x2 size is a placeholder. LoadImage resizes the texture to the image and
                // returns false for data it cannot decode.
                var texture = new Texture2D(2, 2);
                if (request.result != UnityWebRequest.Result.Success || !texture.LoadImage(request.downloadHandler.data))
                {
                    Debug.LogWarning("TextureUtils: can't load texture from " + url + ": " + request.error);
                    callback.SafeInvoke(fallbackTexture, false);
                    // The using block still disposes the request on this early exit.
                    yield break;
                }

                callback.SafeInvoke(texture, true);
            }
        }
    }
}
