using PirateKings.Assets.Scripts.Framework.Mediators.Preloader;
using PirateKings.Assets.Scripts.Framework.Signals.Preloader;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKings.Assets.Scripts.Managers;
using UnityEngine;

namespace PirateKings.Framework
{
    /// <summary>
    /// The preloader scene's context. It starts itself, joins the preloader view to its mediator
    /// and sets the login going.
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
            injectionBinder.Bind<ShowGdprCompliancePopupSignal>().ToSingleton();
            injectionBinder.Bind<GdprCompliancePopupClosedSignal>().ToSingleton();
            mediationBinder.Bind<PreloaderView>().To<PreloaderMediator>();
        }

        public override void Launch()
        {
            base.Launch();
            GetInstance<PreloginManager>().StartPrelogin(GetInstance<ShowGdprCompliancePopupSignal>(), GetInstance<GdprCompliancePopupClosedSignal>());
        }
    }
}
