using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Assets.Framework.Views.Abstract;
using PirateKings.Assets.Scripts.GUI.VirtualItemList;

namespace PirateKings.Framework.Views.FriendsConnect
{
    public class FriendsConnectView : AbstractWoodBarDoableView
    {
        public FriendsConnectView()
        {
        }

        public string OpeningSource { get; set; }

        /// <summary>
        /// The labels for the left and right tabs, the friends tab and the requests tab.
        /// </summary>
        public override string LeftButtonText
        {
            get
            {
                return "MATEYS";
            }
        }

        public override string RightButtonText
        {
            get
            {
                return "REQUESTS";
            }
        }
    }

    public class MatiesRequestsListView : VirtualItemList<MatiesRequestViewData>
    {
        public MatiesRequestsListView()
        {
        }
    }

    public class MatiesRequestsRowView : VirtualListItemRowView<MatiesRequestViewData>
    {
        public MatiesRequestsRowView()
        {
        }
    }

    public class MyMatiesListRowView : VirtualListItemRowView<MyMatiesViewData>
    {
        public MyMatiesListRowView()
        {
        }
    }

    public class MyMatiesListView : VirtualItemList<MyMatiesViewData>
    {
        public MyMatiesListView()
        {
        }
    }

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

            /// <summary>
            /// A null entry sorts after any non-null one, so nulls collect at the end of the list.
            /// When both are null, the result is 1, not 0.
            /// </summary>
            public int Compare(MyMatiesViewData left, MyMatiesViewData right)
            {
                if (left == null)
                {
                    return 1;
                }

                if (right == null)
                {
                    return -1;
                }

                // The invariant culture with case ignored puts "anne" and "Anne" together and
                // gives the same order on every device locale. A null Name sorts before any
                // non-null name, but a null SimplePlayer throws here.
                return string.Compare(left.SimplePlayer.Name, right.SimplePlayer.Name, System.StringComparison.InvariantCultureIgnoreCase);
            }
        }
    }
}
