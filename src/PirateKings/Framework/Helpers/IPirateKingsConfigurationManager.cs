/*
 * Exposes the read-only settings of one build configuration: environment flags, content bundle
 * locations, server endpoints, store and analytics identifiers, and build metadata. Every member
 * is a getter, so consumers can read values but cannot change them here. IsProduction and
 * IsDevelopment are separate flags, and nothing in these members makes them exclusive.
 */
namespace PirateKings.Framework.Helpers
{
    public interface IPirateKingsConfigurationManager
    {
        bool AllowAlbumCompletion { get; }
        string DebugLabel { get; }
        string ConfigurationName { get; }

        bool IsProduction { get; }
        bool IsDevelopment { get; }


        #region Cdn Server Addresses

        string PreloginDataAddress { get; }
        string AvatarBundlesAddress { get; }
        string AppleId { get; }

        string IslandBundlesAddress { get; }
        string DecalsBundlesAddress { get; }

        #endregion


        #region Pirate Kings Server Addresses

        string PirateKingsServerAddress { get; }
        string TournamentsServerAddress { get; }
        string ChallengesServerAddress { get; }
        string BombStrikeServerAddress { get; }
        string BsMissionServerAddress { get; }
        string BuildIslandServerAddress { get; }
        string FacebookItemUrl { get; }
        string OpenGraphServerBaseAddress { get; }
        string OpenGraphNamespace { get; }
        string AndroidPublicKey { get; }
        string GpsAppId { get; }
        string GdprComplianceVersion { get; }
        string GDPRDefaultTermsOfServiceAddress { get; }
        string GDPRDefaultPrivacyPolicyAddress { get; }
        string GDPRDefaultGdprInformationAddress { get; }
        string SoomlaAppKey { get; }
        string CloudAnalyticsAddress { get; }

        #endregion


        #region Build Information

        string BuildApplicationName { get; }
        string BuildGameVersionFormatted { get; }
        /// <summary>
        /// The version comes as a string, a formatted string and an int. The int compares
        /// numerically, whereas an ordinal comparison of strings would put a version starting with
        /// 10 before one starting with 9.
        /// </summary>
        int BuildGameVersionNumeric { get; }
        string BuildGameVersion { get; }
        string DevelopmentBuildVersion { get; }
        string BuildBundleId { get; }
        string BuildAndroidKeystore { get; }
        string BuildAndroidAlias { get; }
        int BuildBundleVersionCode { get; }
        string BuildGpsAppId { get; }
        string AppsFlyerId { get; }

        #endregion

        /// <summary>
        /// The tournament, challenge and mission bundle addresses sit outside the regions but are
        /// read like the other getters.
        /// </summary>
        string TournamentBundlesAddress { get; }

        string ChallengeBundlesAddress { get; }

        string MissionBundlesAddress { get; }

        #region Added For Mini Games

        string MgapServerAddress { get; }

        #endregion

        #region Added For Collections

        string CollectionsServerAddress { get; }
        string CollectionsBundlesAddress { get; }

        #endregion

        string WheelActionsServerAddress { get; }
    }
}
