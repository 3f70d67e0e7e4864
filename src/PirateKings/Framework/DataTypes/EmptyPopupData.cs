/*
 * Popup data with no payload of its own, carrying only the exists-behaviour and background choice
 * that PopupData stores.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.GUI.Darkbackground;
using UnityEngine;

namespace PirateKings.Framework.DataTypes
{
  public class EmptyPopupData : PopupData
  {
    /// <summary>
    /// With no arguments it uses DontShowNew and leaves the background to the base constructor.
    /// </summary>
    public EmptyPopupData() : base(PopupExistsBehaviour.DontShowNew)
    {
    }

    /// <summary>
    /// Fixes the background to PopupBackground.
    /// </summary>
    public EmptyPopupData(PopupExistsBehaviour existsBehaviour)
      : base(existsBehaviour, StrangeUguiDarkBackgrounds.BackgroundType.PopupBackground)
    {
    }

    /// <summary>
    /// Sets both properties directly rather than going through a base overload.
    /// </summary>
    public EmptyPopupData(PopupExistsBehaviour existsBehaviour, StrangeUguiDarkBackgrounds.BackgroundType background)
    {
      PopupExistsBehaviour = existsBehaviour;
      RequestedBackground = background;
    }
  }
}
