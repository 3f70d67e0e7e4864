/*
 * Holds one card asset, whose card id the collections bundle loader fills in.
 */
using PirateKings.Collections.AssetBundles.Card.Assets;
using UnityEngine;

namespace PirateKings.Collections.AssetBundles.Card
{
    public class CardAssetBundle : ScriptableObject
    {
        public CardAsset CardAsset;
    }
}
