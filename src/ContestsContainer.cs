using PirateKings.Web_Service.ServerObjects.Responses;

/// <summary>
/// Keeps the latest active-competition reply for the whole game, so a new main scene restores
/// the competition without asking the server again.
/// </summary>
public static class ContestsContainer
{
    public static GetActiveCompetitionResponse ActiveCompetitionResponse { get; set; }
}
