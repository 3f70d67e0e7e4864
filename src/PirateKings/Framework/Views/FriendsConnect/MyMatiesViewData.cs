/*
 * Holds one player of the friends list, with a comparer that orders the rows by player name,
 * ignoring case under the invariant culture, and puts null rows after the others.
 */
using System.Collections.Generic;

namespace PirateKings.Framework.Views.FriendsConnect
{
    public class MyMatiesViewData
    {
        public MyMatiesViewData(SimplePlayer simplePlayer)
        {
            SimplePlayer = simplePlayer;
        }

        public SimplePlayer SimplePlayer { get; private set; }

        public class MyMatiesViewDataComparer : IComparer<MyMatiesViewData>
        {
            public MyMatiesViewDataComparer()
            {
            }

            public int Compare(MyMatiesViewData left, MyMatiesViewData right)
            {
                // A null row sorts after any real row.
                if (left == null)
                {
                    return 1;
                }

                if (right == null)
                {
                    return -1;
                }

                // "anne" and "Anne" compare as 0.
                return string.Compare(left.SimplePlayer.Name, right.SimplePlayer.Name, System.StringComparison.InvariantCultureIgnoreCase);
            }
        }
    }
}
