/*
 * Recounts the full active list from the manager on register and after every activation or stop,
 * rather than adding or subtracting. The shown number therefore always comes from the manager's
 * list once its promise resolves.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Framework.Views;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Keeps the indicator's count of running powerups and opens the powerups store on a click.
    /// </summary>
    public class PowerupsIndicatorMediator : Mediator
    {
        [Inject] public PowerupsIndicatorView View { get; set; }
        [Inject] public IPowerupManager PowerupManager { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }

        public override void OnRegister()
        {
            View.Clicked += OnClicked;
            PowerupManager.PowerupActivated += OnPowerupChanged;
            PowerupManager.PowerupStopped += OnPowerupChanged;
            ShowActiveCount();
        }

        public override void OnRemove()
        {
            View.Clicked -= OnClicked;
            PowerupManager.PowerupActivated -= OnPowerupChanged;
            PowerupManager.PowerupStopped -= OnPowerupChanged;
        }

        /// <summary>
        /// The changed type is not needed, since any change triggers a full recount.
        /// </summary>
        private void OnPowerupChanged(PowerupType type)
        {
            ShowActiveCount();
        }

        private void ShowActiveCount()
        {
            // The count is the size of the resolved list. For example, three active powerups show
            // 3, and after one stops a fresh list of two shows 2.
            PowerupManager.GetActivePowerupsAsList().Then(active => View.SetActivePowerupsCount(active.Count));
        }

        private void OnClicked()
        {
            PopupManager.ShowPopup(PopupNamesType.PowerupsStore);
        }
    }
}
