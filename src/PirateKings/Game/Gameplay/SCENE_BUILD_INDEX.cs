/*
 * Constant for the disclaimer scene's build index, derived from the scene enum.
 */
namespace PirateKings.Game.Gameplay
{
    public static class SCENE_BUILD_INDEX
    {
        public const int DISCLAIMER_SCREEN = (int)PirateKingsSceneManager.Scene.Disclaimer;
    }
}
