/*
 * Menu states carried by the menu events, plus a two-way slide direction; Closed comes first, so
 * it is the default 0.
 */
namespace PirateKings.GUI.MainMenu
{
    public enum MainMenuState
    {
        Closed,
        BeginClose,
        TabHidden,
        SideMenuOpened,
        MyPirateAvatarsOpened,
        SettingsOpened,
    }

    public enum SettingsPageSlideDirectionType
    {
        Left,
        Right,
    }
}
