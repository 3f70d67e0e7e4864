/*
 * Fetches an image by URL through the file cache inside a coroutine, turns the texture into a
 * Sprite and passes it to the caller's action. An empty URL or a failed fetch means the action is
 * never invoked.
 */
using System;
using MideRel.Extensions;
using PirateKings.Framework.Services;
using PirateKings.Managers.Caching;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Utils
{
    public class DynamicImage
    {
        public static void SetDynamicImage(string imageUrl, ICoroutineService helperGameObject, IFileCacheManager fileCacheManager,
            Action<Sprite> setImageAction)
        {
            if (imageUrl.IsNullOrEmpty())
            {
                return;
            }

            helperGameObject.StartCoroutine(fileCacheManager.GetTexture(imageUrl, (texture, callResult) =>
            {
                // A failed fetch returns silently, so the caller gets no callback at all.
                if (!callResult)
                {
                    return;
                }
                
                // The rect spans the whole texture, and the (.5, .5) pivot centres the sprite on
                // it.
                var rec = Rect.MinMaxRect(0, 0, texture.width, texture.height);
                var pivotPos = new Vector2(.5f, .5f);
                var ress = Sprite.Create(texture, rec, pivotPos);
               
                setImageAction.Invoke(ress);
            }, 5f, null));
        }
    }
}
