namespace PirateKings.Assets.Scripts.Framework.DataTypes.Missions
{
    /// <summary>
    /// CounterBar is value 0, so a default field reads CounterBar, not Automatic.
    /// </summary>
    public enum MissionTriggerSource
    {
        CounterBar,
        NavButton,
        PromoPopup,
        Automatic // For some situations we need to set it and fire the mission card without counterbar staying visible e.g. through swiping map in minigames
    }
}
