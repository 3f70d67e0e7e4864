/*
 * Tournament popup payload holding the trigger, tournament visual data and whether it appears
 * during the login flow; all three are set only by the constructor.
 */
using PirateKings.Framework.DataTypes.Challenges;

namespace PirateKings.Framework.DataTypes
{
    public class TournamentPopupData : PopupData
    {
        public TournamentPopupData(PopupTrigger trigger, TournamentVisualData visualData, bool isOnLoginFlow)
        {
            Trigger = trigger;
            VisualData = visualData;
            IsOnLoginFlow = isOnLoginFlow;
        }

        public PopupTrigger Trigger { get; private set; }
        public TournamentVisualData VisualData { get; private set; }
        public bool IsOnLoginFlow { get; private set; }
    }
}
