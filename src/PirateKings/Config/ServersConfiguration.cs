/*
 * Settings filled through IConfigurable, with one string property per address: bundle hosts, game
 * and feature servers, analytics and social endpoints. No checks or defaults are applied here, so
 * a property that is not set stays null.
 */
using MideRel.Configuration.Interfaces;

namespace PirateKings.Config
{
    /// <summary>
    /// The addresses of the game's servers and content hosts for a deployment.
    /// </summary>
    public class ServersConfiguration : IConfigurable
    {
        public string PreloginDataAddress { get; set; }

        public string AvatarBundlesAddress { get; set; }

        public string IslandBundlesAddress { get; set; }

        public string DecalsBundlesAddress { get; set; }

        public string TournamentBundlesAddress { get; set; }

        public string ChallengeBundlesAddress { get; set; }

        public string MissionBundlesAddress { get; set; }

        public string CollectionBundlesAddress { get; set; }

        /// <summary>
        /// Every address is a separate property, and nothing here links one to another.
        /// </summary>
        public string ServerAddress { get; set; }

        public string TournamentsServerAddress { get; set; }

        public string ChallengesServerAddress { get; set; }

        public string BombStrikeServerAddress { get; set; }

        public string BsMissionServerAddress { get; set; }

        public string BuildIslandMissionServerAddress { get; set; }

        public string MgapServerAddress { get; set; }

        public string CollectionServerAddress { get; set; }

        public string WheelActionsServerAddress { get; set; }

        public string CloudAnalyticsServer { get; set; }

        public string FacebookItemUrl { get; set; }

        public string OpenGraphServer { get; set; }
    }
}
