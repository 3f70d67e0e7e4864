/// <summary>
/// The free chest's prizes: what a chest opened by a rewarded video gives.
/// </summary>
public class ChestsTriggerController
{
    public enum ChestPrizeType
    {
        Cash,
        Spins
    }
}
