/// <summary>
/// An attack or steal the player had started when the last session ended, kept for the next login.
/// </summary>
public class StoredAttackOrSteal
{
    public SimplePlayer RandomAttackTarget;
    public SimplePlayer[] RevengeList;
}
