/// <summary>
/// The result of a wheel spin: the slot hit at the bet multiplier, and the attack target and
/// revenge list it offers.
/// </summary>
public class SpinWheelResponse : BaseServerResponse
{
    public int SlotId;
    public int Multiplier;
    public SimplePlayer RandomAttackTarget;
    public SimplePlayer[] RevengeList;

    #region Wheel bets

    public Web_Service.ServerObjects.DataObjects.BombBalanceServerData BombDeltaBalance;
    public PirateKings.Web_Service.ServerObjects.DataObjects.WinnersWheelSpinResultData WinnersWheelData;
    public PirateKings.Collections.Definitions.CollectiblesTriggerData CollectiblesTriggerData;

    #endregion

    #region Attack

    public PlayerIslandImage RandomAttackIsland;

    #endregion
}
