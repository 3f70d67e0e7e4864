/*
 * Plays a claim effect for tournament gifts. It writes one line per gift, fires the Play trigger
 * and returns a promise. A coroutine settles that promise after a fixed number of seconds, whether
 * or not the animation has finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Framework.Views.Tournaments
{
    /// <summary>
    /// The effect of a claimed tournament prize: its gifts fly out; the promise settles after.
    /// </summary>
    public class ClaimTournamentGiftsFxController : MonoBehaviour
    {
        private const string PLAY_TRIGGER_NAME = "Play";

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private TextMeshProUGUI _giftsText;

        [SerializeField]
        private float _effectDuration;

        public IPromise PlayClaimTournamentPrizeEffect(List<CompetitionValuableGift> gifts)
        {
            var promise = new Promise();
            // Each line is the amount with group separators followed by the type, so 5000 gives
            // "5,000 " and then the type. A null list leaves the text empty.
            _giftsText.text = gifts == null ? string.Empty : string.Join("\n", gifts.Select(gift => gift.Amount.ToString("N0") + " " + gift.Type));
            _animator.TrySetTrigger(PLAY_TRIGGER_NAME);
            StartCoroutine(ResolveAfter(_effectDuration, promise));
            return promise;
        }

        private static IEnumerator ResolveAfter(float seconds, Promise promise)
        {
            // Waits in scaled time, so a time scale of zero holds the promise.
            yield return new WaitForSeconds(seconds);
            promise.SafeResolve();
        }
    }
}
