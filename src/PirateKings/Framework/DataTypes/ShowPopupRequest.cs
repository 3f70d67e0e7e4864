/*
 * Pairs a popup name with its PopupData payload, so one object says which popup to show and with
 * what data.
 */
namespace PirateKings.Framework.DataTypes
{
  public class ShowPopupRequest
  {
    public ShowPopupRequest(PopupNamesType popupName, PopupData popupData)
    {
      PopupName = popupName;
      PopupData = popupData;
    }

    public PopupNamesType PopupName { get; private set; }

    public PopupData PopupData { get; private set; }
  }
}
