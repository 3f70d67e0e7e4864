using System;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups
{
    /// <summary>
    /// A powerup that lasts DurationInSeconds; it ends at EndTime, counted from the seconds the
    /// server said were left, and is active while some are left.
    /// </summary>
    public abstract class TimedPowerup : PowerupBase
    {
        protected TimedPowerup(TimedPowerupServerData data)
            : base(data)
        {
            DurationInSeconds = data.DurationInSeconds;
            EndTime = DateTime.UtcNow.AddSeconds(data.RemainingSeconds);
            IsActive = data.RemainingSeconds > 0;
        }

        public int DurationInSeconds { get; private set; }

        public DateTime EndTime { get; private set; }

        public int RemainingSeconds
        {
            get { return Math.Max(0, (int)Math.Ceiling((EndTime - DateTime.UtcNow).TotalSeconds)); }
        }
    }
}
