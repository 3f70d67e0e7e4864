/*
 * Declares a payload-free signal; each listener is called with no arguments on dispatch.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.MiniGames
{
	public class StartTeaseMiniGamePickUntilFailSignal : Signal
	{
	}
}
