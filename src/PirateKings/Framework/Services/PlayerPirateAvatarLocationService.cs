/*
 * Tracks where the player's pirate avatar is by caching the last location sent on the changed
 * signal, so callers can read it instead of subscribing.
 */
using PirateKings.Framework.Signals.PirateAvatars;
using PirateKings.Game.MyPirateAvatar.DataTypes;

namespace PirateKings.Framework.Services
{
    public class PlayerPirateAvatarLocationService : IPlayerPirateAvatarLocationService
    {
        public PlayerPirateAvatarLocationService(PlayerPirateAvatarLocationChangedSignal signal)
        {
            // Reads OutOfScreen until the signal's first dispatch.
            CurrentLocation = PirateAvatarLocationType.OutOfScreen;
            signal.AddListener(OnLocationChanged);
        }

        private void OnLocationChanged(PirateAvatarLocationType location)
        {
            CurrentLocation = location;
        }

        public PirateAvatarLocationType CurrentLocation { get; private set; }
    }
}
