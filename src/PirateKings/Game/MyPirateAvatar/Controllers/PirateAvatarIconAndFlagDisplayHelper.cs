/*
 * Implements IPirateAvatarIconAndFlagDisplayHelper with an empty body, holding no state.
 */
namespace PirateKings.Game.MyPirateAvatar.Controllers
{
    public class PirateAvatarIconAndFlagDisplayHelper : IPirateAvatarIconAndFlagDisplayHelper
    {
    }
}
