using System;
using System.Collections;
using MideRel;
using MideRel.Extensions;
using PirateKings.Input;

/// <summary>
/// Another player's island on screen: the target a spin offers for an attack, or an island visited
/// from the leaderboard. The island counts as loaded once its items are set; its load is reported
/// from the start until it is loaded and the camera has reached it.
/// </summary>
public class OtherPlayerIslandManager : JellySingletonHolder<OtherPlayerIslandManager, OtherPlayerIslandManager>
{
    private bool _isVisitingIsland;

    public event Action LoadingIslandStarted;
    public event Action LoadingIslandFinished;

    public bool DidReachIslandView { get; set; }

    public bool ViewIslandLoaded { get; set; }

    public SimplePlayer CurrentPlayer { get; set; }

    public PlayerIslandImage RandomIsland { get; set; }

    public int RevengeIndex { get; private set; }

    public void OnLoadedIslandItems()
    {
        ViewIslandLoaded = true;
    }

    /// <summary>
    /// Shows the island, as the attack's or a visited one, until it is loaded and reached; or hides it.
    /// </summary>
    public IEnumerator ChangeIslandState(bool showIsland, bool isAttack)
    {
        Island island = IslandManager.Instance.AttackIsland;
        if (!showIsland)
        {
            island.gameObject.SetActive(false);
            yield break;
        }

        island.Type = isAttack ? Island.IslandType.AttackIsland : Island.IslandType.ViewIsland;
        island.gameObject.SetActive(true);
        LoadingIslandStarted.SafeInvoke();
        while (!ViewIslandLoaded || !DidReachIslandView)
        {
            yield return null;
        }

        LoadingIslandFinished.SafeInvoke();
    }

    /// <summary>
    /// Sets the player's island on screen; for an attack the player then picks an item to fire at.
    /// </summary>
    public IEnumerator ChooseNewTargetCoroutine(SimplePlayer player, int revengeIndex, bool isAttack, PlayerIslandImage island)
    {
        CurrentPlayer = player;
        RevengeIndex = revengeIndex;
        ViewIslandLoaded = false;
        yield return IslandManager.Instance.AttackIsland.SetItems(island, OnLoadedIslandItems);

        if (isAttack)
        {
            AttackManager.Instance.SetNewTarget(player);
            AttackManager.Instance.LockInput(InputMode.GuiOnly, "User chooses target");
            yield return AttackButtons.Instance.SetAttackButtonsVisibility(true);
        }
    }

    /// <summary>
    /// Visits the player's island: asks the server for it, shows it and moves the camera there. The
    /// index is the player's row in the leaderboard.
    /// </summary>
    public void ShowIslandT(SimplePlayer player, int index)
    {
        _isVisitingIsland = true;
        DidReachIslandView = ViewIslandLoaded = false;
        CurrentPlayer = player;
        StartCoroutine(ChangeIslandState(true, false));
        JellyServiceLocator.CkmClient.GetPlayerIsland(player.SecretKey, response =>
        {
            if (!_isVisitingIsland)
            {
                return;
            }

            if (!response.IsValid || response.Island == null)
            {
                GUIManager.Instance.ShowSimpleTextPopup(SimpleTextPopup.MessageTextType.ServerError);
                ReturnToWheel();
                return;
            }

            StartCoroutine(IslandManager.Instance.AttackIsland.SetItems(response.Island, OnLoadedIslandItems));
            TransitionManager.Instance.TransitionPromised(TransitionManager.TransitionState.Attack).Done(() => DidReachIslandView = true);
        });
    }

    /// <summary>
    /// Ends a visit: the island is hidden and the camera goes back to the wheel. Does nothing when no
    /// island is being visited.
    /// </summary>
    public void ReturnToWheel()
    {
        if (!_isVisitingIsland)
        {
            return;
        }

        _isVisitingIsland = false;
        StopAllCoroutines();
        LoadingIslandFinished.SafeInvoke();
        StartCoroutine(ChangeIslandState(false, false));
        TransitionManager.Instance.TransitionPromised(TransitionManager.TransitionState.Wheel);
    }
}
