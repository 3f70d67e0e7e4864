/*
 * Sets a progress bar's fill and its collected/total text, leaving the bar's colours to subclasses
 * through SetProgressBarColors, which runs before the fill is set.
 */
using PirateKings.Collections.AssetBundles;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views
{
    /// <summary>
    /// A page's bar of collected cards, tinted by the page's album art.
    /// </summary>
    public abstract class BasePageProgressBarView : MonoBehaviour
    {
        [SerializeField] protected Image _barImage;
        [SerializeField] protected Image _barStrokeImage;
        [SerializeField] protected Image _barBackgroundImage;
        [SerializeField] private Text _progressText;

        public void Setup(AlbumAssets assets, int collectedCards, int totalCards)
        {
            SetProgressBarColors(assets);
            // A total of 0 gives an empty bar instead of a division by zero; 8 of 18 fills about
            // 0.444.
            _barImage.fillAmount = totalCards == 0 ? 0f : (float)collectedCards / totalCards;
            _progressText.text = collectedCards + "/" + totalCards;
        }

        protected abstract void SetProgressBarColors(AlbumAssets assets);
    }
}
