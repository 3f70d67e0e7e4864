using PirateKings.Assets.Scripts.Framework.Signals.Powerups;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Assets.Scripts.Utils;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Powerups
{
    /// <summary>
    /// The powerup store scene's purchase: no store is asked, the purchase counts as paid and the
    /// player's powerups are read again.
    /// </summary>
    public class FakeBuyPowerupCommand : Command
    {
        [Inject] public BuyPowerupButtonClickSignalData Data { get; set; }
        [Inject] public PowerupDataManager DataManager { get; set; }

        public override void Execute()
        {
            Debugger.Log("Fake purchase of the " + Data.PowerupType + " powerup", Debugger.LogLevelType.Log, LogEntryCategory.PowerUps);
            DataManager.Refresh();
        }
    }
}
