/*
 * Side menu kinds; All is the default argument when showing or hiding a tab.
 */
namespace PirateKings.GUI.Side_Menus
{
    public enum SideMenuType
    {
        MainMenu,
        Quests,
        All
    }
}
