using UnityEngine;

/// <summary>
/// The islands of the main scene: the player's own island and the one shown for an attack.
/// </summary>
public class IslandManager : JellySingletonHolder<IslandManager, IslandManager>
{
    [SerializeField] private Island _playerIsland;
    [SerializeField] private Island _attackIsland;

    public Island PlayerIsland
    {
        get { return _playerIsland; }
    }

    public Island AttackIsland
    {
        get { return _attackIsland; }
    }

    public bool DidFinishMaxIsland { get; set; }
}
