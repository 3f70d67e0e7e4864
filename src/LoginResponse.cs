/// <summary>
/// The server's answer to the login request: the player's keys and session, profile and feature
/// flags.
/// </summary>
public class LoginResponse : BaseServerResponse
{
    public string Key;
    public string SessionToken;
    public string BusinessToken;
    public string PublicID;
    public bool IsConnectedToFacebook;
    public SimplePlayer PlayerMetaData;
    /// <summary>
    /// Flags and tuning values for the session. IsDataValid does not check this field, so it can be
    /// null in a response that passes.
    /// </summary>
    public ClientABVariables Variables;
    public StoredAttackOrSteal StoredAttackOrSteal;
    public PirateKings.PremiumItem[] PremiumItems;
    public PirateKings.Framework.DataTypes.MiniGames.PickUntilFail.MiniGamePickUntilFailData MgpufData;
    public Web_Service.ServerObjects.DataObjects.Mgap3ChestsRewardServerData MgapInfo;
    public Web_Service.ServerObjects.DataObjects.MgapPinataServerData PinataData;
    public PirateKings.Framework.DataTypes.Store.PremiumPackage SpinStorePremiumPackage;

    #region Gameplay

    public PirateKings.Web_Service.ServerObjects.Wheel.BetWheelsData BetWheelsData;
    public PirateKings.Framework.DataTypes.PromoPopupData PromotionalData;

    #endregion

    public override bool IsDataValid()
    {
        // Valid only when the base check passes, Key is non-empty and PlayerMetaData is present;
        // for example, an empty Key fails even with full player data.
        return IsValid && !string.IsNullOrEmpty(Key) && PlayerMetaData != null;
    }
}
