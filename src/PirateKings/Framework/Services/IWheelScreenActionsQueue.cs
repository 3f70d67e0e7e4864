/*
 * A screen-actions queue over ScreenActionType under its own interface, with no added members.
 */
using PirateKings.Assets.Scripts.Framework.Services;

namespace PirateKings.Framework.Services
{
    public interface IWheelScreenActionsQueue : IScreenActionsQueue<ScreenActionType>
    {
    }
}
