/*
 * Reports the player's pirate avatar location as a read-only value.
 */
using PirateKings.Game.MyPirateAvatar.DataTypes;

namespace PirateKings.Framework.Services
{
    public interface IPlayerPirateAvatarLocationService
    {
        PirateAvatarLocationType CurrentLocation { get; }
    }
}
