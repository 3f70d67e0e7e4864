/*
 * Implements IMyPirateAvatarController with an empty body, holding no state or behaviour.
 */
namespace PirateKings.Game.MyPirateAvatar.Controllers
{
    public class MyPirateAvatarController : IMyPirateAvatarController
    {
    }
}
