using UnityEngine;

namespace PirateKings.Framework.DataTypes.Race
{
    /// <summary>
    /// The race leaderboard's look: the range of the waves' speed and each wave row's data.
    /// </summary>
    public class RaceViewData : ScriptableObject
    {
        public Vector2 GlobalSpeedMultiplierMinMax;
        public RaceWaveData[] WaveDatas;
    }
}
