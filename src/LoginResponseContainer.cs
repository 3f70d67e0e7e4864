
/// <summary>
/// Holds the latest login response for the whole game; the feature checks read its variables
/// and count as off while no response (or no variables block) has arrived.
/// </summary>
public static class LoginResponseContainer
{
    public static LoginResponse LoginResponse { get; set; }

    public static Web_Service.ServerObjects.DataObjects.MgapPinataServerData PinataData
    {
        get { return LoginResponse == null ? null : LoginResponse.PinataData; }
        set { LoginResponse.PinataData = value; }
    }


    public static bool IsCollectionsTutorialCompleted { get; set; }

    public static long CollectionsCurrentAlbumRemainingTimeInSec { get; set; }

    public static string CollectionsTutorialPopupBgUrl { get; set; }

    public static string CollectionsTutorialPopupBtnUrl { get; set; }

    public static bool HasVariables
    {
        get { return LoginResponse != null && LoginResponse.Variables != null; }
    }

    public static bool IsBombStrikeFeatureEnabled
    {
        get { return HasVariables && LoginResponse.Variables.is_bs_enabled; }
    }

    public static bool IsWinnersWheelFeatureEnabled
    {
        get { return HasVariables && LoginResponse.Variables.ww_enabled; }
    }

    public static bool IsSendJdpEverySpinEndEnabled
    {
        get { return HasVariables && LoginResponse.Variables.send_jdp_every_spin_end; }
    }
}
