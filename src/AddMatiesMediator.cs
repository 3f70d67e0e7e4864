/*
 * Routes the add-maties view's click to the popup manager.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using strange.extensions.mediation.impl;

/// <summary>
/// The add-maties button opens the invite-maties popup.
/// </summary>
public class AddMatiesMediator : Mediator
{
    [Inject] public AddMatiesView View { get; set; }
    [Inject] public IPopupManager PopupManager { get; set; }

    public override void OnRegister()
    {
        // Subscribed on register and removed on remove, so a removed mediator no longer opens the
        // popup.
        View.ButtonClicked += OnButtonClicked;
    }

    public override void OnRemove()
    {
        View.ButtonClicked -= OnButtonClicked;
    }

    private void OnButtonClicked()
    {
        PopupManager.ShowPopup(PopupNamesType.InviteMaties);
    }
}
