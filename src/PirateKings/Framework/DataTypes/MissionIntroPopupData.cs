/*
 * Popup payload for a mission intro: background and button sprites plus a close callback.
 */
using PirateKings.GUI.Darkbackground;
using System;
using UnityEngine;

namespace PirateKings.Framework.DataTypes
{
  public class MissionIntroPopupData : PopupData
  {
    public MissionIntroPopupData(Sprite popupBackground, Sprite popupButton, Action closeCallback)
    {
      MissionIntroPopupBackground = popupBackground;
      MissionIntroPopupButton = popupButton;
      CloseCallback = closeCallback;
      // Requests the HalfBlack dim background in place of whatever default PopupData sets.
      RequestedBackground = StrangeUguiDarkBackgrounds.BackgroundType.HalfBlack;
    }

    public Action CloseCallback { get; private set; }

    public Sprite MissionIntroPopupBackground { get; private set; }

    public Sprite MissionIntroPopupButton { get; private set; }
  }
}
