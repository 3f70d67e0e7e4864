using PirateKings.Collections.AssetBundles.General;
using UnityEngine;

namespace PirateKings.Collections.AssetBundles
{
    /// <summary>
    /// The general bundle an album's cards share: set icons and the card back.
    /// </summary>
    public class CardGeneralAssetBundle : ScriptableObject
    {
        public CardSetsIconAsset CardSetsIconAsset;
        public CardGeneralAssets CardGeneralAssets;
    }
}
