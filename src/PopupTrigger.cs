/// <summary>
/// What opened a popup; None (0) when nothing in particular did.
/// </summary>
public enum PopupTrigger
{
    None,
    Session,
    OutOfSpins,
    Leaderboard,
    CounterBar,
    Target
}
