/*
 * Writes a duration onto the sticker label in seconds, so 30 becomes "30 Sec".
 */
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata
{
    public class PinataStoreItemStickerView : MonoBehaviour 
    {
        [SerializeField] private TextMeshProUGUI _stickerLabel;

        public void SetStickerLabel(int durationInSeconds)
        {
            var text = $"{durationInSeconds} Sec";
            _stickerLabel.text = text;
        }
    }
}
