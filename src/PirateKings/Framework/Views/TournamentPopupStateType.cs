/*
 * Tournament popup states; Unknown comes first, so it is the default value 0.
 */
namespace PirateKings.Framework.Views
{
    public enum TournamentPopupStateType
    {
        Unknown,
        LeaderboardLocked,
        LeaderboardOpen,
        ExplanationOpen,
        ClaimViewOpen,
        LookingForPrizesOpen
    }
}
