/*
 * Unloads the disclaimer screen scene when executed, closing that popup.
 */
using PirateKings.Game.Gameplay;
using strange.extensions.command.impl;

public class CloseDisclaimerPopupCommand : Command
{
	public CloseDisclaimerPopupCommand()
	{
	}

	public override void Execute()
	{
		PirateKingsSceneManager.UnloadScene(SCENE_BUILD_INDEX.DISCLAIMER_SCREEN);
	}
}
