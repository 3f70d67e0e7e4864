using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses;
using Web_Service.ServerObjects.DataObjects;

/// <summary>
/// The player's balances after a call, with the cash king and the progress the call made on
/// tournaments and quests.
/// </summary>
public class PlayerState
{
    public long Cash;
    public int Spins;
    public int Shields;
    public SimplePlayer CashKing;
    public TournamentUpdateData[] TournamentsData;
    public PirateQuestProgressInfo[] QuestsStatus;
}
