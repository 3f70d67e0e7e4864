/*
 * A StrangeIoC signal whose dispatch passes listeners one ShowPackSignalData object.
 */
using PirateKings.Collections;

public class ShowTutorialPackSignal : strange.extensions.signal.impl.Signal<ShowPackSignalData>
{
	public ShowTutorialPackSignal() {}
}
