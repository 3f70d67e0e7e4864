/*
 * Declares a signal that passes a MainMenuState, brought in through an alias, to its listeners.
 */
using strange.extensions.signal.impl;
using MainMenuState = PirateKings.GUI.MainMenu.MainMenuState;


namespace PirateKings.Framework.Signals
{
	public class SideMenuOpenStartSignal : Signal<MainMenuState>
	{

	}
}
