/*
 * Pairs a card set id with that set's icon texture.
 */
using UnityEngine;

namespace PirateKings.Collections.AssetBundles
{
    public class CardSetIconAsset : ScriptableObject
    {
        public string CardSetId;
        public Texture2D IconTexture;
    }
}
