using System;
using MideRel.Utils;
using PirateKings.Framework.Signals.Input;
using UnityEngine;

/// <summary>
/// The Android back button: the newest open popup gets it first, then the menus. A handler
/// returns true when it used the press, and the press goes no further. Each frame it reads the
/// back key (Escape), raises AndroidBackButtonPressedSignal and hands the press on.
/// </summary>
public class AndroidInputManager : IDisposable
{
    public event Func<bool> OnCloseMenu;
    public event Func<bool> OnClosePopup;

    [Inject]
    public AndroidBackButtonPressedSignal BackButtonPressedSignal { get; set; }

    [PostConstruct]
    public void ListenToBackButton()
    {
        JBMonoHelper.HelperGameObject.OnUpdateFrame -= OnUpdateFrame;
        JBMonoHelper.HelperGameObject.OnUpdateFrame += OnUpdateFrame;
    }

    public bool OnBackButtonPressed()
    {
        return Raise(OnClosePopup) || Raise(OnCloseMenu);
    }

    public void Dispose()
    {
        JBMonoHelper.HelperGameObject.OnUpdateFrame -= OnUpdateFrame;
        OnCloseMenu = null;
        OnClosePopup = null;
    }

    private void OnUpdateFrame()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonPressedSignal.Dispatch();
            OnBackButtonPressed();
        }
    }

    private static bool Raise(Func<bool> handlers)
    {
        if (handlers == null)
        {
            return false;
        }

        Delegate[] list = handlers.GetInvocationList();
        for (int i = list.Length - 1; i >= 0; i--)
        {
            if (((Func<bool>)list[i])())
            {
                return true;
            }
        }
        return false;
    }
}
