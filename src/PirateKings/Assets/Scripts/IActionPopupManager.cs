using RSG;

namespace PirateKings.Assets.Scripts
{
    /// <summary>
    /// Shows the short action popups (attack and steal results, news of other players' actions)
    /// one at a time.
    /// </summary>
    public interface IActionPopupManager
    {
        bool Visible { get; }

        IPromise Show(BaseActionPopupData actionPopupData);
    }
}
