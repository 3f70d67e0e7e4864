/*
 * Popup payload wrapping a single MyMatiesViewData, assigned once in the constructor.
 */
using PirateKings.Framework.Views.FriendsConnect;

namespace PirateKings.Framework.DataTypes
{
  public class RemoveFriendPopupData : PopupData
  {
    public RemoveFriendPopupData(MyMatiesViewData viewData)
    {
      ViewData = viewData;
    }

    public MyMatiesViewData ViewData { get; private set; }
  }
}
