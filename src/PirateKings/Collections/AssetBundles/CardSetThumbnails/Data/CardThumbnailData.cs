/*
 * A serializable pair of a card id and its thumbnail texture, one per card.
 */
using System;
using UnityEngine;

namespace PirateKings.Collections.AssetBundles.CardSetThumbnails.Data
{
    [Serializable]
    public class CardThumbnailData
    {
        public string CardId;
        public Texture2D Thumbnail;
    }
}
