/*
 * Winners wheel popup data that adds two Unity sprites, one for its background and one for its
 * button.
 */
using PirateKings.Framework.DataTypes;
using UnityEngine;
 
namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
    public class WinnersWheelPopupVisualData : PopupData
    {
        public Sprite PopupBackgroundImage { get; set; }
        public Sprite PopupButtonImage { get; set; }
    }
}
