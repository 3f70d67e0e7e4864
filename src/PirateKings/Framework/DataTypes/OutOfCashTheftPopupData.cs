/*
 * Popup payload wrapping one NewsItem and requesting the PopupBackground dim background from
 * PopupData.
 */
using PirateKings.GUI.Darkbackground;

namespace PirateKings.Framework.DataTypes
{
  public class OutOfCashTheftPopupData : PopupData
  {
    public OutOfCashTheftPopupData(NewsItem newsItem)
    {
      NewsItem = newsItem;
      RequestedBackground = StrangeUguiDarkBackgrounds.BackgroundType.PopupBackground;
    }

    public NewsItem NewsItem { get; private set; }
  }
}
