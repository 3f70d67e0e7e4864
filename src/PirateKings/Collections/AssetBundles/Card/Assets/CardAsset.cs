/*
 * Pairs a card id with that card's texture.
 */
using UnityEngine;

namespace PirateKings.Collections.AssetBundles.Card.Assets
{
    public class CardAsset : ScriptableObject
    {
        public string CardId;
        public Texture2D CardTexture;
    }
}
