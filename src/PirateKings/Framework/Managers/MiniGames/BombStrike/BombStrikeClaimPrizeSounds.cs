/*
 * Plays sound effects through the AudioManager singleton, one per public method, so other
 * components can trigger the prize flight and disappearance sounds by calling these methods.
 */
using UnityEngine;

namespace PirateKings.Framework.Managers.MiniGames.BombStrike
{
    public class BombStrikeClaimPrizeSounds : MonoBehaviour
    {
        #region Methods
        public void OnPrizeBeginFlight()
        {
            JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.ChristmasPrizeBeginFlight, false, 0f, 1f);
        }

        public void OnPrizesDisappear()
        {
            // Disappearance plays the gift-box arrival effect.
            JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.ChristmasPrizesCameToGiftBox, false, 0f, 1f);
        }

        #endregion
    }
}
