/// <summary>
/// A StrangeIoC signal whose dispatch passes no arguments to listeners.
/// </summary>
public class OpenCollectionsTutorialInfoPopupSignal : strange.extensions.signal.impl.Signal { }
