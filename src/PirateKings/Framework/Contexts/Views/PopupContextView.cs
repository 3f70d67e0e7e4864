/*
 * Unity scene root for popups. On Awake it builds a PopupContext, binds the shared popup signals
 * as cross-context singletons, and then starts and launches the context. It also exposes a
 * serialized ActionPopupManager to other code.
 */
using PirateKings.Assets.Scripts.Framework.Contexts;
using PirateKings.Framework.Signals.Popups;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace PirateKings.Framework.Contexts.Views
{
    /// <summary>
    /// ContextView of the popups. PopupContext maps no base bindings, so the popup signals are bound
    /// here, cross-context, before the context starts: PopupManager and every requester share them.
    /// </summary>
    public class PopupContextView : ContextView
    {
        [SerializeField] private ActionPopupManager _actionPopupManager;

        public ActionPopupManager ActionPopupManager
        {
            get { return _actionPopupManager; }
        }

        private void Awake()
        {
            PopupContext popupContext = new PopupContext(this);
            context = popupContext;
            // Order matters: anything the context resolves while it starts or launches can only
            // find these signals once this call has run.
            BindPopupSignals(popupContext.InjectionBinder);
            popupContext.Start();
            popupContext.Launch();
        }

        private static void BindPopupSignals(ICrossContextInjectionBinder injectionBinder)
        {
            // CrossContext makes each singleton resolvable from other contexts, so a signal
            // dispatched in one context reaches listeners added in another through the same
            // instance.
            injectionBinder.Bind<ShowPopupSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PopupClosedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClosePopupRequestSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowLoaderSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowBackgroundSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<HideBackgroundSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BackgroundClickedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowTextMessageSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowConnectionErrorMessageSignal>().ToSingleton().CrossContext();
        }
    }
}
