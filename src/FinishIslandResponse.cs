/// <summary>
/// The server's answer to a finished island: the island the player moves on to and the stake
/// tiers of its wheel.
/// </summary>
public class FinishIslandResponse : BaseServerResponse
{
    public PlayerIsland Island;
    public PirateKings.Web_Service.ServerObjects.Wheel.BetWheelsData BetWheelsData;
}
