namespace PirateKings.Assets.Scripts.Framework.Managers.MiniGames.Pinata
{
    /// <summary>
    /// The resource an amount effect shows.
    /// </summary>
    public enum FxResourceType
    {
        Cash,
        Spins
    }
}
