/// <summary>
/// Outcome of an attack on an island item: blocked by a shield, item damaged, or item destroyed.
/// </summary>
public enum AttackResult
{
    Shield,
    DamagedItem,
    DestroyedItem
}
