/*
 * Presents several typed configuration sections as one flat set of read-only properties.
 * Initialize runs after injection and fetches six sections once from the injected configuration
 * manager, caching each in a field. Nearly every property then just reads one value from those
 * cached sections. ConfigurationName is the exception: it reads the injected settings data
 * directly, and DevelopmentBuildVersion returns a constant. The fields start null, so any property
 * backed by a section throws NullReferenceException if it is read before Initialize has run.
 */
using System;
using MideRel.Appsflyer.Configuration;
using MideRel.Configuration.BuiltIn;
using MideRel.Configuration.Data;
using MideRel.Configuration.Interfaces;
using MideRel.FacebookAdvanced.Configuration;
using PirateKings.Config;

namespace PirateKings.Framework.Helpers
{
    public class PirateKingsConfigurationManager : IPirateKingsConfigurationManager
    {
        #region fields

        /// <summary>
        /// Section caches. Initialize is the only place that assigns them, and the getters below
        /// never refresh them.
        /// </summary>
        private ServersConfiguration _serversConfiguration;
        private AppsflyerConfiguration _appsflyerConfiguration;
        private KeysConfiguration _keysConfiguration;
        private FacebookConfiguration _facebookConfiguration;
        private BuildConfiguration _buildConfiguration;
        private CollectionsConfiguration _collectionsConfiguration;

        /// <summary>
        /// Read only by ConfigurationName. It is not cached in Initialize, so that property
        /// reflects whatever this injected object holds at the time of the call.
        /// </summary>
        [Inject]
        public ConfigurationSettingsData CurrentConfigData { get; set; }

        [Inject]
        public IConfigurationManager ConfigManager { get; set; }

        #endregion

        /// <summary>
        /// Runs after both injected properties are set, because it depends on ConfigManager. Each
        /// section type is requested exactly once here.
        /// </summary>
        [PostConstruct]
        public void Initialize()
        {
            _serversConfiguration = ConfigManager.GetConfiguration<ServersConfiguration>();
            _appsflyerConfiguration = ConfigManager.GetConfiguration<AppsflyerConfiguration>();
            _keysConfiguration = ConfigManager.GetConfiguration<KeysConfiguration>();
            _facebookConfiguration = ConfigManager.GetConfiguration<FacebookConfiguration>();
            _buildConfiguration = ConfigManager.GetConfiguration<BuildConfiguration>();
            _collectionsConfiguration = ConfigManager.GetConfiguration<CollectionsConfiguration>();
        }

        public bool AllowAlbumCompletion
        {
            // This is the only value taken from the collections section.
            get { return _collectionsConfiguration.AllowAlbumCompletion; }
        }

        public string DebugLabel
        {
            get { return _buildConfiguration.DebugLabel; }
        }

        public string ConfigurationName
        {
            // Reads straight from the injected settings data rather than from a cached section.
            get { return CurrentConfigData.CurrentDeployment; }
        }

        public bool IsProduction
        {
            get { return _buildConfiguration.IsProduction; }
        }

        public bool IsAutomation
        {
            get { return _buildConfiguration.IsAutomation; }
        }

        public bool IsDevelopment
        {
            // There is no separate development flag, so any build that is not production counts as
            // development. An automation build with IsProduction false therefore reports both
            // IsAutomation and IsDevelopment as true.
            get { return !IsProduction; }
        }

        public string PreloginDataAddress
        {
            get { return _serversConfiguration.PreloginDataAddress; }
        }

        public string AvatarBundlesAddress
        {
            get { return _serversConfiguration.AvatarBundlesAddress; }
        }

        public string IslandBundlesAddress
        {
            get { return _serversConfiguration.IslandBundlesAddress; }
        }

        public string DecalsBundlesAddress
        {
            get { return _serversConfiguration.DecalsBundlesAddress; }
        }

        public string PirateKingsServerAddress
        {
            get { return _serversConfiguration.ServerAddress; }
        }

        public string TournamentsServerAddress
        {
            get { return _serversConfiguration.TournamentsServerAddress; }
        }

        public string ChallengesServerAddress
        {
            get { return _serversConfiguration.ChallengesServerAddress; }
        }

        public string BombStrikeServerAddress
        {
            get { return _serversConfiguration.BombStrikeServerAddress; }
        }

        public string BsMissionServerAddress
        {
            get { return _serversConfiguration.BsMissionServerAddress; }
        }

        public string BuildIslandServerAddress
        {
            get { return _serversConfiguration.BuildIslandMissionServerAddress; }
        }

        public string FacebookItemUrl
        {
            get { return _serversConfiguration.FacebookItemUrl; }
        }

        public string OpenGraphServerBaseAddress
        {
            get { return _serversConfiguration.OpenGraphServer; }
        }

        public string OpenGraphNamespace
        {
            get { return _keysConfiguration.OpenGraphNamespace; }
        }


        //build configuration

        public string AppleId
        {
            get { return _buildConfiguration.AppleId; }
        }

        public string AndroidPublicKey
        {
            // Key values come from the keys section, while AppleId just above comes from the build
            // section.
            get { return _keysConfiguration.AndroidPublicKey; }
        }

        public string GpsAppId
        {
            get { return _keysConfiguration.GpsAppId; }
        }

        public string GdprComplianceVersion
        {
            get { return _keysConfiguration.GDPRComplianceVersion; }
        }

        public string GDPRDefaultTermsOfServiceAddress
        {
            get { return _keysConfiguration.GDPRDefaultTermsOfServiceAddress; }
        }

        public string GDPRDefaultPrivacyPolicyAddress
        {
            get { return _keysConfiguration.GDPRDefaultPrivacyPolicyAddress; }
        }

        public string GDPRDefaultGdprInformationAddress
        {
            get { return _keysConfiguration.GDPRDefaultGdprInformationAddress; }
        }

        public string SoomlaAppKey
        {
            get { return _keysConfiguration.SoomlaAppKey; }
        }

        public string CloudAnalyticsAddress
        {
            get { return _serversConfiguration.CloudAnalyticsServer; }
        }

        public string BuildApplicationName
        {
            get { return _buildConfiguration.ProductName; }
        }

        public string BuildGameVersionFormatted
        {
            // Dots are removed without padding. "1.2.3" gives "123", and "1.10.0" gives "1100",
            // the same string as "11.0.0".
            get { return BuildGameVersion.Replace(".", string.Empty); }
        }

        /// <summary>
        /// For "1.2.3" this gives 10203: each part takes two digits, so "1.10.0" stays below "2.0.0";
        /// a version with any non-digit besides dots makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public int BuildGameVersionNumeric
        {
            // Each part is assumed to be below 100. "1.100.0" gives (1*100+100)*100 = 20000, equal
            // to "2.0.0". An empty part such as "1..2" makes Convert.ToInt32 throw. Five or more
            // parts can exceed int.MaxValue (99.99.99.99.99 gives 9999999999) and wrap silently in
            // the default unchecked context.
            get
            {
                int numeric = 0;
                foreach (string part in BuildGameVersion.Split('.'))
                {
                    numeric = numeric * 100 + Convert.ToInt32(part);
                }
                return numeric;
            }
        }

        public string BuildGameVersion
        {
            // This is the source string for both BuildGameVersionFormatted and
            // BuildGameVersionNumeric.
            get { return _buildConfiguration.BundleVersion; }
        }

        public string DevelopmentBuildVersion
        {
            // Always returns an empty string and is not backed by any section.
            get { return string.Empty; }
        }

        public string BuildBundleId
        {
            get { return _buildConfiguration.BundleId; }
        }

        public string BuildAndroidKeystore
        {
            get { return _buildConfiguration.AndroidKeystoreFilePath; }
        }

        public string BuildAndroidAlias
        {
            get { return _buildConfiguration.AndroidBuildAlias; }
        }

        public int BuildBundleVersionCode
        {
            // This is the one integer build value, read as-is from the build section.
            get { return _buildConfiguration.AndroidVersionCode; }
        }

        public string BuildGpsAppId
        {
            // Reads the same key as GpsAppId, so both properties always return the same value.
            get { return _keysConfiguration.GpsAppId; }
        }

        public string AppsFlyerId
        {
            get { return _buildConfiguration.AppsFlyerId; }
        }

        public string TournamentBundlesAddress
        {
            get { return _serversConfiguration.TournamentBundlesAddress; }
        }

        public string ChallengeBundlesAddress
        {
            get { return _serversConfiguration.ChallengeBundlesAddress; }
        }

        public string MissionBundlesAddress
        {
            get { return _serversConfiguration.MissionBundlesAddress; }
        }

        public string MgapServerAddress
        {
            get { return _serversConfiguration.MgapServerAddress; }
        }

        public string CollectionsServerAddress
        {
            // Maps the plural property name onto the singular CollectionServerAddress section
            // member.
            get { return _serversConfiguration.CollectionServerAddress; }
        }

        public string CollectionsBundlesAddress
        {
            get { return _serversConfiguration.CollectionBundlesAddress; }
        }

        public string WheelActionsServerAddress
        {
            get { return _serversConfiguration.WheelActionsServerAddress; }
        }
    }
}
