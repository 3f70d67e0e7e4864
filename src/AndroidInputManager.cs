using System;

/// <summary>
/// The Android back button: the newest open popup gets it first, then the menus. A handler
/// returns true when it used the press, and the press goes no further.
/// </summary>
public class AndroidInputManager : IDisposable
{
    public event Func<bool> OnCloseMenu;
    public event Func<bool> OnClosePopup;

    public bool OnBackButtonPressed()
    {
        return Raise(OnClosePopup) || Raise(OnCloseMenu);
    }

    public void Dispose()
    {
        OnCloseMenu = null;
        OnClosePopup = null;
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
