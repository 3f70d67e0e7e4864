/*
 * Payload for the mission-timer-ended popup: the trigger that opened it and a close callback,
 * shown over the HalfBlack background set in the constructor.
 */
using PirateKings.GUI.Darkbackground;
using System;

namespace PirateKings.Framework.DataTypes
{
  public class MissionTimerEndedPopupData : PopupData
  {
    public MissionTimerEndedPopupData(PopupTrigger trigger, Action closeCallback)
    {
      CloseCallback = closeCallback;
      Trigger = trigger;
      RequestedBackground = StrangeUguiDarkBackgrounds.BackgroundType.HalfBlack;
    }

    public Action CloseCallback { get; private set; }

    public PopupTrigger Trigger { get; private set; }
  }
}
