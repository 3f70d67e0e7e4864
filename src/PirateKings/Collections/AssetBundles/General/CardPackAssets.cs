/*
 * Holds the texture used to draw a card pack.
 */
using UnityEngine;

namespace PirateKings.Collections.AssetBundles.General
{
    public class CardPackAssets : ScriptableObject
    {
        public Texture2D PackTexture;
    }
}
