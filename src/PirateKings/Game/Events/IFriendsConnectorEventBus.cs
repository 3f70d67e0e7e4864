using PirateKings.Framework.Views.FriendsConnect;

namespace PirateKings.Game.Events
{
    /// <summary>
    /// Reports from the friends ("maties") screens and popups.
    /// </summary>
    public interface IFriendsConnectorEventBus
    {
        void ReportRemovePlayerConfirmedClicked(MyMatiesViewData viewData);
    }
}
