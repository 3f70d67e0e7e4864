/// <summary>
/// A StrangeIoC signal with no payload; dispatching it only notifies listeners.
/// </summary>
public class TutorialIntroPopupClosedSignal : strange.extensions.signal.impl.Signal
{
	public TutorialIntroPopupClosedSignal() {}
}
