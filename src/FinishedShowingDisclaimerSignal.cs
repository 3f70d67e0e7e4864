/*
 * A StrangeIoC signal with no parameters, so dispatching it passes nothing to listeners.
 */
using strange.extensions.signal.impl;

public class FinishedShowingDisclaimerSignal : Signal
{
    public FinishedShowingDisclaimerSignal()
    {
    }
}
