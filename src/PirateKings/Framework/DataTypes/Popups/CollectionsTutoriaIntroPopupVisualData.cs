/*
 * Visual payload for the collections tutorial intro popup: background and button sprites.
 */
using PirateKings.GUI.Darkbackground;
using UnityEngine;

namespace PirateKings.Framework.DataTypes.Popups
{
  public class CollectionsTutoriaIntroPopupVisualData : PopupData
  {
    public CollectionsTutoriaIntroPopupVisualData(Sprite popupBackground, Sprite popupButton)
    {
      CollectionsTutorialIntroPopupBackground = popupBackground;
      CollectionsTutorialIntroPopupButton = popupButton;
      // Uses the HalfBlack dim background, the same choice the mission intro popup makes.
      RequestedBackground = StrangeUguiDarkBackgrounds.BackgroundType.HalfBlack;
    }

    public Sprite CollectionsTutorialIntroPopupBackground { get; private set; }

    public Sprite CollectionsTutorialIntroPopupButton { get; private set; }
  }
}
