using UnityEngine;

/// <summary>
/// The first-session tutorial: the player names the pirate, then is shown the leaderboard, then the
/// powerups. The states run in that order; InTutorial holds from the first step until Completed.
/// </summary>
public class TutorialManager : JellySingletonHolder<TutorialManager, TutorialManager>
{
    public enum TutorialState
    {
        None,
        EnterName,
        Leaderboard,
        PowerupsTutorialInProgress,
        Completed
    }

    [SerializeField] private Animator _clickLeaderboardAnimator;

    public TutorialState State { get; private set; }

    public bool InTutorial
    {
        get { return State != TutorialState.None && State != TutorialState.Completed; }
    }

    public void OnEnterName(bool nameEntered, bool skipped, bool savedDefaultName)
    {
        if (State == TutorialState.EnterName)
        {
            SetState(TutorialState.Leaderboard);
        }
    }

    public void ShowClickLeaderboardAnimation()
    {
        if (State == TutorialState.Leaderboard)
        {
            _clickLeaderboardAnimator.SetTrigger("ClickLeaderboard");
        }
    }

    public void OnCloseLeaderboard()
    {
        if (State == TutorialState.Leaderboard)
        {
            SetState(TutorialState.PowerupsTutorialInProgress);
        }
    }

    private void SetState(TutorialState state)
    {
        TutorialState old = State;
        State = state;
        Debug.Log("Tutorial state " + old + " -> " + state);
    }
}
