/*
 * Static pass-throughs to AssetBundle.LoadAsset and LoadAssetAsync, giving callers one place to
 * load a named asset of a given type from a bundle.
 */
using System;
using UnityEngine;

namespace MideRel.DownloadableContent.Utils
{
    public class AssetBundleCrossUnityUtil
    {
        //------------------------------------------------------
        //Public Methods
        //------------------------------------------------------
        public static object LoadAsset(AssetBundle ab, string name, System.Type type)
        {
            // Unity returns null when no asset has that name and type; a null bundle throws here.
            return ab.LoadAsset(name, type);
        }

        public static AssetBundleRequest LoadAssetAsync(AssetBundle ab, string name, System.Type type)
        {
            return ab.LoadAssetAsync(name, type);
        }
    }
}
