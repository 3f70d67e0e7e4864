using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.MiniGames
{
    /// <summary>
    /// Leaves the main screen for the bomb strike game: the mini-game launcher's camera covers it
    /// until the game's scene has loaded.
    /// </summary>
    public class TransitionToBombStrikeMiniGameCommand : Command
    {
        [Inject]
        public IGameCameraService CameraService { get; set; }

        public override void Execute()
        {
            CameraService.EnableCameras(GameCameraType.MinigameLauncher);
        }
    }
}
