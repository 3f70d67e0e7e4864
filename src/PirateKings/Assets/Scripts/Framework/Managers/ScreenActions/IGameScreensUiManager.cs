namespace PirateKings.Assets.Scripts.Framework.Managers.ScreenActions
{
    /// <summary>
    /// Triggers a screen's queued actions when a transition ends on that screen.
    /// </summary>
    public interface IGameScreensUiManager
    {
    }
}
