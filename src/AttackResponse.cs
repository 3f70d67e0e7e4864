/// <summary>
/// The outcome of an attack on another player's island item and the gold it brought.
/// </summary>
public class AttackResponse : BaseServerResponse
{
    public AttackResult Result;
    public int Multiplier;
    public string PublicID;
    public long GoldGained;
    public long GoldGainedMultiplied;

    /// <summary>
    /// Set when the victim's island changed since it was shown; no shot was made.
    /// </summary>
    public PlayerIslandImage UpdatedVictimIsland;
}
