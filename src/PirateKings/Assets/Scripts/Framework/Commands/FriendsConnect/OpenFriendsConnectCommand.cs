using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.FriendsConnect
{
    /// <summary>
    /// Opens the friends screen in the top wood bar, telling it where it was opened from.
    /// </summary>
    public class OpenFriendsConnectCommand : Command
    {
        [Inject] public string OpeningSource { get; set; }
        [Inject] public ITopWoodBar TopWoodBar { get; set; }

        public override void Execute()
        {
            TopWoodBar.Show(TopWoodBarContentType.FriendsConnect, OpeningSource);
        }
    }
}
