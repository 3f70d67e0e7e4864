using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.Gifting
{
    /// <summary>
    /// Opens the gifts screen in the top wood bar, telling it what opened it.
    /// </summary>
    public class OpenGiftingViewCommand : Command
    {
        [Inject] public string Trigger { get; set; }
        [Inject] public ITopWoodBar TopWoodBar { get; set; }

        public override void Execute()
        {
            TopWoodBar.Show(TopWoodBarContentType.Gifting, Trigger);
        }
    }
}
