/// <summary>
/// One item of an island as the server sends it: its level, and whether an attack damaged it.
/// </summary>
public class IslandItem
{
    public bool IsDamaged;
    public int Level;

    public IslandItem(bool isDamaged, int level)
    {
        IsDamaged = isDamaged;
        Level = level;
    }
}
