/*
 * Tournament popup signal parameter: a popup trigger plus retry and login-flow flags.
 */
namespace PirateKings.Framework.DataTypes.Tournaments
{
    public class ShowTournamentPopupSignalParam
    {
        public PopupTrigger PopupTrigger { get; set; }

        public bool ForceRetry { get; set; }

        public bool IsOnLoginFlow { get; set; }
    }
}
