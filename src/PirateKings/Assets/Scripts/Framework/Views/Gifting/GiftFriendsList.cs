using System.Collections.Generic;
using PirateKings.Assets.Scripts.GUI.VirtualItemList;
using PirateKings.Managers.Gifting;

namespace PirateKings.Assets.Scripts.Framework.Views.Gifting
{
    /// <summary>
    /// The friends of the send-gifts screen; a row's button chooses or drops its friend.
    /// </summary>
    public class GiftFriendsList : VirtualItemList<GiftFriend>
    {
        private IList<GiftFriend> _friends = new List<GiftFriend>();

        private void Awake()
        {
            LeftButtonClicked += friend => friend.IsSelected = !friend.IsSelected;
        }

        public void Init(List<GiftFriend> friends)
        {
            _friends = friends;
            RefreshItems();
        }

        public void RefreshItems()
        {
            Init(_friends, friend => friend.Name);
        }
    }
}
