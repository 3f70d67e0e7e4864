/*
 * Immutable payload for the auto-spin tutorial popup: the constructor captures the lock state, the
 * unlock message, an integer ignition time and a close callback, and each is then exposed
 * read-only.
 */
using System;

namespace PirateKings.Framework.DataTypes
{
  public class AutoSpinTutorialPopupData : PopupData
  {
    public AutoSpinTutorialPopupData(bool isLocked, string unlockMessage, int ignitionTime, Action closeCallback)
    {
      IsLocked = isLocked;
      UnlockMessage = unlockMessage;
      IgnitionTime = ignitionTime;
      CloseCallback = closeCallback;
    }

    public Action CloseCallback { get; private set; }

    public bool IsLocked { get; private set; }

    public string UnlockMessage { get; private set; }

    public int IgnitionTime { get; private set; }
  }
}
