using PirateKings.Collections.AssetBundles.Card;
using UnityEngine;

namespace PirateKings.Collections.AssetBundles
{
    /// <summary>
    /// All of an album's bundles in one editor asset, read by the local provider.
    /// </summary>
    public class CollectionsAssetBundle : ScriptableObject
    {
        public AlbumAssetBundle AlbumAssetBundle;
        public CardAssetBundle[] CardAssetBundles;
        public PackAssetBundle PackAssetBundle;
        public CardGeneralAssetBundle CardGeneralAssetBundle;
    }
}
