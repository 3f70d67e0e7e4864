using MideRel.Appsflyer;
using MideRel.Configuration.Concrete;
using MideRel.Configuration.Data;
using MideRel.Configuration.Interfaces;
using PirateKings.Assets.Scripts.Framework.Mediators.Preloader;
using PirateKings.Assets.Scripts.Framework.Signals.Preloader;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Framework.Helpers;
using PirateKings.Framework.Signals.Attribution;
using UnityEngine;

namespace PirateKings.Framework
{
    /// <summary>
    /// The preloader scene's context. It starts itself, joins the preloader view to its mediator,
    /// binds the attribution sent once the start-up tracking is set up, and sets the login going.
    /// </summary>
    public class PreloginContext : BaseMvcsContext
    {
        public PreloginContext(MonoBehaviour view)
            : base(view, true)
        {
        }

        protected override void MapBindings()
        {
            base.MapBindings();
            BindConfiguration();
            injectionBinder.Bind<ShowGdprCompliancePopupSignal>().ToSingleton();
            injectionBinder.Bind<GdprCompliancePopupClosedSignal>().ToSingleton();
            mediationBinder.Bind<PreloaderView>().To<PreloaderMediator>();
            commandBinder.Bind<SendAttributionDataSignal>().To<SendAttributionDataCommand>().Once();
        }

        /// <summary>
        /// The current deployment's configuration, and the start-up funnel's cloud analytics sent
        /// to the address it gives; cross-context, so the later scenes read the same.
        /// </summary>
        private void BindConfiguration()
        {
            var settings = Resources.Load<ConfigurationSettingsData>(ConfigurationSettingsData.RESOURCE_PATH);
            injectionBinder.RegisterCrossContextSingleton(settings);
            injectionBinder.RegisterCrossContextSingleton<IConfigurationManager>(new ConfigurationManager(settings));
            injectionBinder.RegisterCrossContextSingleton<IPirateKingsConfigurationManager, PirateKingsConfigurationManager>();
            injectionBinder.RegisterCrossContextSingleton<IAppsflyerManager, AppsflyerManager>();

            var gameConfig = GetInstance<IPirateKingsConfigurationManager>();
            CloudAnalytics.CloudAnalytics cloudAnalytics = gameConfig.IsDevelopment ? new CloudAnalytics.CloudAnalyticsDebug() : new CloudAnalytics.CloudAnalytics();
            cloudAnalytics.Initialize(gameConfig.CloudAnalyticsAddress);
            injectionBinder.RegisterCrossContextSingleton<CloudAnalytics.ICloudAnalytics>(cloudAnalytics);
        }

        public override void Launch()
        {
            base.Launch();
            GetInstance<PreloginManager>().StartPrelogin(GetInstance<ShowGdprCompliancePopupSignal>(), GetInstance<GdprCompliancePopupClosedSignal>(), GetInstance<SendAttributionDataSignal>());
        }
    }
}
