using System.Collections.Generic;
using PirateKings.Collections.AssetBundles.CardSetThumbnails.Data;
using UnityEngine;

namespace PirateKings.Collections.AssetBundles.CardSetThumbnails.Assets
{
    /// <summary>
    /// The thumbnails of one set's cards, as its set page shows them.
    /// </summary>
    public class CardSetThumbnailsAssets : ScriptableObject
    {
        public string CardSetId;
        public List<CardThumbnailData> CardThumbnails;
    }
}
