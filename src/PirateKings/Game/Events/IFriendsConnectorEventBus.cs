using System;
using PirateKings.Framework.Views.FriendsConnect;

namespace PirateKings.Game.Events
{
    /// <summary>
    /// Reports from the friends ("maties") screens and popups.
    /// </summary>
    public interface IFriendsConnectorEventBus
    {
        event Action<MyMatiesViewData> RemovePlayerConfirmedClicked;

        void ReportRemovePlayerConfirmedClicked(MyMatiesViewData viewData);
    }
}
