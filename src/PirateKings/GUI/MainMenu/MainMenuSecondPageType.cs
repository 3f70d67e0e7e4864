/*
 * Second page choices; Closed comes first, so it is the default 0.
 */
namespace PirateKings.GUI.MainMenu
{
    public enum MainMenuSecondPageType
    {
        Closed,
        MyPirateAvatars,
        Settings,
    }
}
