using MideRel.Configuration.Interfaces;

namespace PirateKings.Config
{
    /// <summary>
    /// Platform keys, app ids and the consent terms for a deployment.
    /// </summary>
    public class KeysConfiguration : IConfigurable
    {
        public string AndroidPublicKey { get; set; }

        public string GpsAppId { get; set; }

        public string SoomlaAppKey { get; set; }

        public string OpenGraphNamespace { get; set; }

        public string GDPRComplianceVersion { get; set; }

        public string GDPRDefaultTermsOfServiceAddress { get; set; }

        public string GDPRDefaultPrivacyPolicyAddress { get; set; }

        public string GDPRDefaultGdprInformationAddress { get; set; }
    }
}
