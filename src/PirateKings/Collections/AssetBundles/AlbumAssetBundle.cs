using System.Collections.Generic;
using PirateKings.Collections.AssetBundles.CardSetThumbnails.Assets;
using UnityEngine;

namespace PirateKings.Collections.AssetBundles
{
    /// <summary>
    /// An album's bundle: its art, its off-season art and the card thumbnails of each of its sets.
    /// </summary>
    public class AlbumAssetBundle : ScriptableObject
    {
        public AlbumAssets AlbumAssets;
        public AlbumOffSeasonAssets AlbumOffSeasonAssets;
        public List<CardSetThumbnailsAssets> SetThumbnailsAssets;
    }
}
