/*
 * Declares a parameterless signal, written as a one-line class with an empty body.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.MiniGames {
	public class EndMiniGameBombStrikeSignal : Signal { }
}
