/*
 * Shows new tournament points on an animated effect and later settles a promise the caller
 * supplies. The delay comes from a field and is not tied to the animation's length.
 */
using System.Collections;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Tournaments
{
    /// <summary>
    /// The skull carrying new tournament points to the counter; the promise settles on arrival.
    /// </summary>
    public class UpdateTournamentCounterFxController : MonoBehaviour
    {
        private const string PLAY_TRIGGER_NAME = "Play";

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private TextMeshProUGUI _pointsText;

        [SerializeField]
        private float _effectDuration;

        /// <summary>
        /// The caller creates and keeps the promise; this method only resolves it later and returns
        /// nothing.
        /// </summary>
        public void TournamentSkullToPointerEffect(int pointsAmount, Promise promise)
        {
            // 1250 shows as "+1,250".
            _pointsText.text = "+" + pointsAmount.ToString("N0");
            _animator.TrySetTrigger(PLAY_TRIGGER_NAME);
            StartCoroutine(ResolveAfter(_effectDuration, promise));
        }

        private static IEnumerator ResolveAfter(float seconds, Promise promise)
        {
            yield return new WaitForSeconds(seconds);
            promise.SafeResolve();
        }
    }
}
