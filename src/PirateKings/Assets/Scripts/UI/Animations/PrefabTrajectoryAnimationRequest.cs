using UnityEngine;

namespace PirateKings.Assets.Scripts.UI.Animations
{
    /// <summary>
    /// How many copies of the animator's prefab fly from one world position to another, one every
    /// DelayBetweenInstantiation seconds.
    /// </summary>
    public class PrefabTrajectoryAnimationRequest
    {
        public float DelayBetweenInstantiation { get; set; }
        public bool DestroyWhenTargetReached { get; set; }
        public Vector3 FromPosition { get; set; }
        public Vector3 ToPosition { get; set; }
        public int ParticlesAmount { get; set; }
    }
}
