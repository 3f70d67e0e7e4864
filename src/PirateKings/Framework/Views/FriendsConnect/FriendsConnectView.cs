/*
 * Defines a wood-bar view whose two side buttons always read "MATEYS" and "REQUESTS". It also
 * defines two list-and-row pairs, one for MatiesRequestViewData and one for MyMatiesViewData, each
 * adding nothing to its generic base.
 */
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
        /// This caption and the right-hand one are constants, so the button labels never change at
        /// runtime.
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

    /// <summary>
    /// A list and its row view must share the same data type.
    /// </summary>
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
}
