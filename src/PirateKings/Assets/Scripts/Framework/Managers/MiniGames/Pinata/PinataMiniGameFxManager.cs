/*
 * Plays the piñata game's effects from inspector-assigned particle systems and a trajectory
 * animator. Confetti is picked by piñata colour from a serialized list. The tap burst is moved to
 * the tap point before it plays. Item flights are handed to the animator as a request that
 * instantiates items and destroys them on arrival.
 */
using System;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata;
using PirateKings.Assets.Scripts.MiniGames.Pinata;
using PirateKings.Assets.Scripts.UI.Animations;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Managers.MiniGames.Pinata
{
    /// <summary>
    /// The piñata game's particles: a burst where the player taps, confetti in the colour of a
    /// broken piñata, and items flying from one place to another.
    /// </summary>
    public class PinataMiniGameFxManager : MonoBehaviour, IPinataMiniGameFxManager
    {
        #region Classes
        /// <summary>
        /// Lets the inspector pair a piñata colour with its particle system.
        /// </summary>
        [Serializable]
        private class ConfettiFx
        {
            public PinataColor Color;
            public ParticleSystem Particles;
        }
        #endregion

        [SerializeField] private ConfettiFx[] _confettiFx;
        [SerializeField] private ParticleSystem _tapFx;
        [SerializeField] private UiElementTrajectoryAnimator _aToBAnimator;

        public void PlayConfettiFx(PinataColor pinataColor)
        {
            // Every entry whose colour matches is played, so one colour can start several systems.
            // A colour with no entry plays nothing.
            foreach (ConfettiFx confettiFx in _confettiFx)
            {
                if (confettiFx.Color == pinataColor)
                {
                    confettiFx.Particles.Play();
                }
            }
        }

        public void PlayTapFx(Vector2 positoin)
        {
            // The one shared tap system is moved and played again, so each tap places the burst at
            // the latest position.
            _tapFx.transform.position = positoin;
            _tapFx.Play();
        }

        public void PlayAtoBAnimation(FxItemData data)
        {
            // The start and end positions are read from the transforms at call time, so later
            // movement of those transforms does not change this flight.
            _aToBAnimator.AnimateWithInstantiatePrefab(new PrefabTrajectoryAnimationRequest
            {
                FromPosition = data.From.position,
                ToPosition = data.To.position,
                ParticlesAmount = data.ItemsAmount,
                DelayBetweenInstantiation = data.DelayBetweenItems,
                DestroyWhenTargetReached = true
            });
        }
    }
}
