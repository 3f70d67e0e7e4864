using System;

namespace PirateKings.Framework.DataTypes.Race
{
    /// <summary>
    /// One wave row's own speed, scaled by the leaderboard's global speed.
    /// </summary>
    [Serializable]
    public class RaceWaveData
    {
        public float Speed;
    }
}
