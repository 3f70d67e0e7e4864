using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses;
using Web_Service.ServerObjects.DataObjects;

/// <summary>
/// The player's balances after a call, with the cash king, the progress the call made on
/// tournaments and quests, and the completed islands' mine (its cash an hour, capacity and the
/// cash mined so far).
/// </summary>
public class PlayerState
{
    public long Cash;
    public int Spins;
    public int Shields;
    public SimplePlayer CashKing;
    public TournamentUpdateData[] TournamentsData;
    public PirateQuestProgressInfo[] QuestsStatus;
    public long CashRate;
    public long CashCapacity;
    public long MinedCash;
}
