/// <summary>
/// What a steal took from the player.
/// </summary>
public class StealData
{
    public long StolenAmount;
}
