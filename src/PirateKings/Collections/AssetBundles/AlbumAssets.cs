using UnityEngine;

namespace PirateKings.Collections.AssetBundles
{
    /// <summary>
    /// An album's own art: its logo, page pattern and the colours of its progress bar.
    /// </summary>
    public class AlbumAssets : ScriptableObject
    {
        public Sprite AlbumLogo;
        public Sprite AlbumPattern;
        public Color AlbumPageProgressBarColor;
        public Color AlbumPageProgressBarStrokeColor;
        public Color AlbumPageProgressBarBackgroundColor;
    }
}
