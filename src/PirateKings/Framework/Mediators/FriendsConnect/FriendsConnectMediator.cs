using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Framework.Views.FriendsConnect;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators.FriendsConnect
{
    /// <summary>
    /// The friends screen opens on its friends tab; the wood bar's left and right buttons switch
    /// between the friends and the requests.
    /// </summary>
    public class FriendsConnectMediator : Mediator
    {
        private const int MATIES_BUTTON_INDEX = 0;

        [Inject] public FriendsConnectView View { get; set; }
        [Inject] public ITopWoodBar TopWoodBar { get; set; }

        public override void OnEnabled()
        {
            TopWoodBar.WoodbarButtonClicked += ShowTab;
            ShowTab(MATIES_BUTTON_INDEX);
        }

        public override void OnDisabled()
        {
            TopWoodBar.WoodbarButtonClicked -= ShowTab;
        }

        private void ShowTab(int buttonIndex)
        {
            TopWoodBar.SetToggleButton(buttonIndex, true);
            if (buttonIndex == MATIES_BUTTON_INDEX)
            {
                View.ShowLeftContent();
            }
            else
            {
                View.ShowRightContent();
            }
        }
    }
}
