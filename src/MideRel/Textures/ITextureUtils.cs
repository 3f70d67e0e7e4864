/*
 * Loads an image from a URL in a coroutine and reports the texture and whether it succeeded.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MideRel.Textures
{
    public interface ITextureUtils
    {
        IEnumerator LoadTextureFromUrl(string url, Action<Texture2D, bool> callback, float timeoutSeconds = 5f, Texture2D fallbackTexture = null);
    }
}
