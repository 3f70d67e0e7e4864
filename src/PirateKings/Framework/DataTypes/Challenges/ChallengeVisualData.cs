using UnityEngine;

namespace PirateKings.Framework.DataTypes.Challenges
{
    /// <summary>
    /// A challenge's art, loaded from its asset bundle.
    /// </summary>
    public class ChallengeVisualData
    {
        public Sprite CounterPointsSprite { get; set; }
    }
}
