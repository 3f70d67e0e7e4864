/*
 * Contract for looking avatars up by id, checking whether one exists, registering avatars with or
 * without player details, and giving the default avatar's id.
 */
using PirateKings.Game.MyPirateAvatar.DataTypes;

namespace PirateKings.Game.MyPirateAvatar.Inventory
{
    public interface IPirateAvatarsInventory
    {
        PirateAvatar this[string avatarId] { get; }
        string DefaultPirateAvatarId { get; }

        bool IsAvatarExists(string avatarId);
        void AddPlayerAvatar(string avatarId, string category, bool isPresentInPlayerInventory, int bundleVersion);
        void AddNonPlayerAvatar(string avatarId, int bundleVersion);
    }
}
