/*
 * Holds the texture used for the back of a card.
 */
using UnityEngine;

namespace PirateKings.Collections.AssetBundles.General
{
    public class CardGeneralAssets : ScriptableObject
    {
        public Texture2D CardBackTexture;
    }
}
