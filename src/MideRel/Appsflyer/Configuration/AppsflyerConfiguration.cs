/*
 * Turns the AppsFlyer settings into a provider object; the properties are read only when
 * GetAppsFlyerProvider is called.
 */
using MideRel.Appsflyer.ConversionDataProvider;
using MideRel.Configuration.Interfaces;

namespace MideRel.Appsflyer.Configuration
{
    public class AppsflyerConfiguration : IConfigurable
    {
        public AppsflyerConfiguration()
        {
        }

        public bool Disabled { get; set; }

        public string AppsflyerDeveloperKey { get; set; }

        public bool Debug { get; set; }

        public bool Mock { get; set; }

        public IAppsFlyerProvider GetAppsFlyerProvider(string appId)
        {
            // Disabled takes precedence over Mock, so with both set to true the disabled provider
            // is returned.
            if (Disabled)
            {
                return new DisabledAppsflyerProvider();
            }

            if (Mock)
            {
                return new MockAppsflyerProvider();
            }

            // Debug and the developer key are used only on this path.
            return new AndroidAppsflyerProvider(Debug, appId, AppsflyerDeveloperKey);
        }
    }
}
