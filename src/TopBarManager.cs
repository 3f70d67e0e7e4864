/// <summary>
/// Whether the top bar is open, and closing its leaderboards while the bar stays.
/// </summary>
public class TopBarManager
{
    [Inject]
    public ShowHideLeaderBoardSignal ShowHideLeaderBoardSignal { get; set; }

    public bool IsOpen { get; set; }

    public void CloseLeaderBoards()
    {
        ShowHideLeaderBoardSignal.Dispatch(false);
    }
}
