/*
 * The kinds of failure an avatar inventory call can report.
 */
namespace PirateKings.Game.MyPirateAvatar.Inventory
{
    public enum PirateAvatarsInventoryCallResultType
    {
        ErrorDownloadingBundle,
        ErrorUpdatingPlayerAvatarOnServer
    }
}
