using strange.extensions.command.api;

/// <summary>
/// Binds the out-of-spins funnel: its popup commands run in sequence, each after the previous one's
/// popup closed, until one fails.
/// </summary>
public static class OutOfSpinsSequenceUtil
{
    public static void OutOfSpinsSequenceBuilder(ICommandBinder commandBinder)
    {
        commandBinder.Bind<OutOfSpinsSignal>()
                     .InSequence()
                     .To<OutOfSpinsPopupCommand>();
    }
}
