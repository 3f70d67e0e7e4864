/*
 * Declares a signal that dispatches a Competition, naming its fully qualified type inline.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Competitions
{
	public class ReturnCompetitionNavButtonSignal : Signal<PirateKings.Framework.DataTypes.Competitions.Competition>
	{
		
	}
}
