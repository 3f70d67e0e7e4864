using UnityEngine;

namespace PirateKings.Framework.DataTypes.Race
{
    /// <summary>
    /// What one lane of the race shows: the score, the progress (0 to 1) and the pictures.
    /// </summary>
    public class RacePlayerViewData
    {
        public int Score { get; set; }
        public float NormalizedScore { get; set; }
        public Sprite ProfilePic { get; set; }
        public Sprite AvatarinBucket { get; set; }
    }
}
