using UnityEngine;

/// <summary>
/// The local player's running state as the main scene shows it: spins, shields and the player's
/// metadata (name, avatar, rank points), kept up to date by whoever gets fresher values.
/// </summary>
public class GameManager : JellySingletonHolder<GameManager, GameManager>
{
    [SerializeField] private int _inviteSpinBonus;

    public int Spins { get; set; }

    public int Shields { get; set; }

    public SimplePlayer PlayerMetadata { get; set; } = new SimplePlayer();

    public string InviteSpinBonusFormatted
    {
        get { return "+" + _inviteSpinBonus; }
    }
}
