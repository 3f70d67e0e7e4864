/*
 * Keeps avatars in a dictionary keyed by id. The constructor seeds it with the default avatar at
 * bundle version 1, so the default id resolves unless that entry is replaced. Lookups and
 * existence checks treat a null id as absent rather than throwing, and adding with a null id is
 * ignored.
 */
using System.Collections.Generic;
using PirateKings.Game.MyPirateAvatar.DataTypes;

namespace PirateKings.Game.MyPirateAvatar.Inventory
{
    /// <summary>
    /// Every avatar the game has heard of, by id; adding an id again replaces its entry.
    /// </summary>
    public class PirateAvatarsInventory : IPirateAvatarsInventory
    {
        private const string DEFAULT_PIRATE_AVATAR_ID = "1_common_pirate_avatar";

        private readonly Dictionary<string, PirateAvatar> _avatars = new Dictionary<string, PirateAvatar>();

        public PirateAvatarsInventory()
        {
            AddNonPlayerAvatar(DEFAULT_PIRATE_AVATAR_ID, 1);
        }

        public PirateAvatar this[string avatarId]
        {
            get
            {
                PirateAvatar avatar;
                // A missing or null id gives null instead of the exception the dictionary's own
                // indexer would throw.
                return avatarId != null && _avatars.TryGetValue(avatarId, out avatar) ? avatar : null;
            }
        }

        public string DefaultPirateAvatarId
        {
            get { return DEFAULT_PIRATE_AVATAR_ID; }
        }

        public bool IsAvatarExists(string avatarId)
        {
            return avatarId != null && _avatars.ContainsKey(avatarId);
        }

        public void AddPlayerAvatar(string avatarId, string category, bool isPresentInPlayerInventory, int bundleVersion)
        {
            if (avatarId != null)
            {
                _avatars[avatarId] = new PirateAvatar(avatarId, category, isPresentInPlayerInventory, bundleVersion);
            }
        }

        public void AddNonPlayerAvatar(string avatarId, int bundleVersion)
        {
            // A non-player avatar is stored as a player avatar with no category that is not in the
            // player's inventory.
            AddPlayerAvatar(avatarId, null, false, bundleVersion);
        }
    }
}
