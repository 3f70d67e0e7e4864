/*
 * Lists the game areas that LogFail writes into its error lines to say where a failure happened.
 */
namespace PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs
{
    public enum CrashlyticsCustomExceptionType
    {
        Missions,
        MissionsBackToBack,
        MiniGameBombStrike,
        MiniGameAfterPurchase3Chests,
        RaceCompetition,
        WinnersWheel,
        ChallengeCounterBar,
        Collections
    }
}
