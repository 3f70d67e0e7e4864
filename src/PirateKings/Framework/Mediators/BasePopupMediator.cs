using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Base of the popup mediators. Each time the popup is enabled it takes the data that
    /// PopupManager bound for it; closing asks the popup manager to close the popup by its name.
    /// </summary>
    public abstract class BasePopupMediator<T> : Mediator where T : PopupData
    {
        [Inject]
        public IInjectionBinder InjectionBinder { get; set; }

        [Inject]
        public IPopupManager PopupManager { get; set; }

        public T PopupData { get; private set; }

        public override void OnEnabled()
        {
            PopupData = InjectionBinder.GetInstance<T>();
        }

        public override void OnDisabled()
        {
        }

        protected void CloseView(View view)
        {
            if (view.gameObject.activeSelf)
            {
                PopupManager.RequestPopupClose(PopupData.PopupName);
            }
        }
    }
}
