/*
 * An empty contract; PirateAvatarIconAndFlagDisplayHelper implements it without adding members.
 */
namespace PirateKings.Game.MyPirateAvatar.Controllers
{
    public interface IPirateAvatarIconAndFlagDisplayHelper
    {
    }
}
