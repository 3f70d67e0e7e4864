using UnityEngine;

namespace PirateKings.Framework.DataTypes.Missions
{
    /// <summary>
    /// The pictures of a mission from its asset bundle: the card's map and the intro popup.
    /// </summary>
    public class MissionVisualData
    {
        public MissionVisualData(Sprite missionCardMap, Sprite introPopupBackground, Sprite introPopupButton)
        {
            MissionCardMap = missionCardMap;
            IntroPopupBackground = introPopupBackground;
            IntroPopupButton = introPopupButton;
        }

        public Sprite MissionCardMap { get; private set; }

        public Sprite IntroPopupBackground { get; private set; }

        public Sprite IntroPopupButton { get; private set; }
    }
}
