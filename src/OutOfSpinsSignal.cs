using strange.extensions.signal.impl;

/// <summary>
/// The player has run out of spins; starts the out-of-spins funnel.
/// </summary>
public class OutOfSpinsSignal : Signal
{
}
