using UnityEngine;

namespace PirateKings.Collections.AssetBundles
{
    /// <summary>
    /// The art an album shows once its season is over.
    /// </summary>
    public class AlbumOffSeasonAssets : ScriptableObject
    {
        public Sprite OffSeasonBanner;
    }
}
