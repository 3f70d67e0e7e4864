using PirateKings.Assets.Scripts.Framework.Constants;

/// <summary>
/// How another player's attack on this one went.
/// </summary>
public class AttackNewsData
{
    public AttackResult Result;
    public AttackType Type;
    public IslandItemType AttackedItem;
}
