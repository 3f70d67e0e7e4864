/// <summary>
/// Signal type with a single bool argument handed to each listener on dispatch.
/// </summary>
public class ShowHideTopBarSignal : strange.extensions.signal.impl.Signal<bool> { }
