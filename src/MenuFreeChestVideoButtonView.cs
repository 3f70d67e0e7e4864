/*
 * Removes the menu's free chest video button at startup unless the platform is neither web nor
 * desktop and the login response turns on the wooden chest flag. Otherwise a mediator can swap its
 * sprite, show or hide a notification count, toggle the whole object and hear clicks through
 * ButtonClicked.
 */
using System;
using MideRel.Extensions;
using PirateKings.GUI.MainMenu;
using PirateKings.Managers.Helpers;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class MenuFreeChestVideoButtonView : View
{
    public event Action ButtonClicked;
    
    [SerializeField] private Image _buttonImage;
    [SerializeField] private Sprite _defualtButtonImage;
    [SerializeField] private MainMenuNotificationCounter _notification;

    protected override void Awake()
    {
        base.Awake();
        
        if (RuntimePlatformHelper.IsWeb || RuntimePlatformHelper.IsDesktop)
        {
            Destroy(gameObject);
            // Destroy only takes effect at the end of the frame, so this return keeps Awake from
            // going on to read the login response for a button that is already being removed.
            return;
        }

        var isEnabled = LoginResponseContainer.LoginResponse.Variables.is_wooden_chest_enabled_v277;
        if (!isEnabled)
            Destroy(gameObject); 

    }

    public void SetButtonImage(Sprite sprite)
    {
        _buttonImage.sprite = sprite;
    }

    public void SetDefaultButtonImage()
    {
        SetButtonImage(_defualtButtonImage);
    }

    public void ShowNotificationIcon()
    {
        SetNotificationActive(true);
    }

    public void HideNotificationIcon()
    {
        SetNotificationActive(false);
    }

    private void SetNotificationActive(bool isActive)
    {
        _notification.SetNotificationsCount(isActive ? 1 : 0);
    }

    public void ButtonClickedHandler()
    {
        ButtonClicked.SafeInvoke();
    }

    public void SetButtonActiveState(bool state)
    {
        gameObject.SetActive(state);
    }

}
