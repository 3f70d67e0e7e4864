/*
 * An empty contract declaring no members, so implementers owe nothing.
 */
namespace PirateKings.Game.MyPirateAvatar.Controllers
{
    public interface IMyPirateAvatarController
    {
    }
}
