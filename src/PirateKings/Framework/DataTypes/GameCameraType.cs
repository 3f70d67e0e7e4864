/*
 * Camera roles, numbered implicitly from zero in declaration order, World first.
 */
namespace PirateKings.Framework.DataTypes
{
	public enum GameCameraType
    {
        World,
        Gui,
        TkGui,
        Fx,
        FxBg,
        MinigameLauncher,
        PopupFx
    };
}
