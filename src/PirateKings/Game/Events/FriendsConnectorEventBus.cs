/*
 * Relays a confirmed remove-player click, with that player's view data, to whoever subscribes to
 * RemovePlayerConfirmedClicked.
 */
using System;
using MideRel.Extensions;
using PirateKings.Framework.Views.FriendsConnect;

namespace PirateKings.Game.Events
{
    public class FriendsConnectorEventBus : IFriendsConnectorEventBus
    {
        public event Action<MyMatiesViewData> RemovePlayerConfirmedClicked;

        public void ReportRemovePlayerConfirmedClicked(MyMatiesViewData viewData)
        {
            RemovePlayerConfirmedClicked.SafeInvoke(viewData);
        }
    }
}
