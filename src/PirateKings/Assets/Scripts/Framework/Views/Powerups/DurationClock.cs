namespace PirateKings.Assets.Scripts.Framework.Views.Powerups
{
    /// <summary>
    /// The powerup store item's clock: the radial duration clock under the name the item's view gives it.
    /// </summary>
    public class DurationClock : PowerupDurationClock
    {
    }
}
