namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One gift of a competition prize.
    /// </summary>
    public class CompetitionValuableGift
    {
    }
}
