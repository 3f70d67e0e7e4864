using PirateKings.Assets.Scripts.Framework.Signals.PremiumStore;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.PremiumStore
{
    /// <summary>
    /// Opens the premium store in the top wood bar, naming the button that opened it.
    /// </summary>
    public class ShowPremiumStoreCommand : Command
    {
        [Inject] public ShowPremiumStoreSignalData Data { get; set; }
        [Inject] public ITopWoodBar TopWoodBar { get; set; }

        public override void Execute()
        {
            TopWoodBar.Show(TopWoodBarContentType.PremiumStore, Data.ButtonUsedToOpenStore.ToString(), Data);
        }
    }
}
