using UnityEngine;

namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// A tournament's art, loaded from its asset bundle.
    /// </summary>
    public class TournamentVisualData
    {
        public Sprite PointsBigSprite { get; set; }
    }
}
