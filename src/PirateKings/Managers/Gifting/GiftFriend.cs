using System;
using System.Collections.Generic;
using MideRel.Extensions;

namespace PirateKings.Managers.Gifting
{
    /// <summary>
    /// A friend on the send-gifts screen: chosen or not, and whether a gift already went to them.
    /// A friend already sent to cannot be chosen.
    /// </summary>
    public class GiftFriend
    {
        private bool _isSelected;

        public GiftFriend(SimplePlayer player, bool isAlreadySentTo)
        {
            Player = player;
            IsAlreadySentTo = isAlreadySentTo;
        }

        public event Action<GiftFriend> SelectionChanged;

        public SimplePlayer Player { get; private set; }

        public string SecretKey
        {
            get { return Player.SecretKey; }
        }

        public string Name
        {
            get { return Player.Name; }
        }

        public bool IsAlreadySentTo { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                bool isSelected = value && !IsAlreadySentTo;
                if (_isSelected != isSelected)
                {
                    _isSelected = isSelected;
                    SelectionChanged.SafeInvoke(this);
                }
            }
        }

        public bool IncludedInFilter(string filterText)
        {
            return Name != null && Name.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Friends still giftable come first, each part by name.
        /// </summary>
        public class Comparer : IComparer<GiftFriend>
        {
            public int Compare(GiftFriend left, GiftFriend right)
            {
                if (left.IsAlreadySentTo != right.IsAlreadySentTo)
                {
                    return left.IsAlreadySentTo ? 1 : -1;
                }
                return string.Compare(left.Name, right.Name, StringComparison.InvariantCultureIgnoreCase);
            }
        }
    }
}
