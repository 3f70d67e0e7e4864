/*
 * Plays the bomb hit animation and reports its end through a promise that BombStrikeAnimaitonEnded
 * resolves; DestroyBomb removes the whole game object.
 */
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Utils;
using RSG;
using UnityEngine;

namespace PirateKings.Framework.Mediators.MiniGames.BombStrike
{
    public class BombHitFxView : MonoBehaviour
    {
        private const string BOMB_STRIKE_ANIMATION_TRIGGER = "playBombStrike";

        [SerializeField] private GameObject _prizeParticleEffect;

        private Animator _animator;
        private Promise _bombStrikeAnimationEnded;

        /// <summary>
        /// A call made while the previous promise is still pending returns that same promise,
        /// without retriggering the animation or touching the prize effect. If the trigger cannot
        /// be set, the new promise resolves at once, so callers do not wait on an animation that
        /// never started.
        /// </summary>
        public IPromise PlayBombStrikeAnimation(bool shouldPlayPrizeWowFx)
        {
            if (_bombStrikeAnimationEnded.IsPending())
            {
                return _bombStrikeAnimationEnded;
            }

            _bombStrikeAnimationEnded = new Promise();
            
            if (_animator == null)
            {
                // Fetched on first use and kept for later calls.
                _animator = GetComponent<Animator>();
            }

            var animationPlayed = _animator.TrySetTrigger(BOMB_STRIKE_ANIMATION_TRIGGER);
            if (!animationPlayed)
            {
                _bombStrikeAnimationEnded.SafeResolve();
            }

            _prizeParticleEffect.SetActive(shouldPlayPrizeWowFx);

            return _bombStrikeAnimationEnded;
        }

        public void BombStrikeAnimaitonEnded()
        {
            _bombStrikeAnimationEnded.Resolve();
        }

        public void DestroyBomb()
        {
            Destroy(gameObject);
        }
    }
}
