using MideRel;
using PirateKings.Assets.Scripts.Framework.Views.CashBar;
using PirateKings.Game.MyPirateAvatar.Response;
using PirateKings.GUI;
using UnityEngine;

/// <summary>
/// The local player's running state as the main scene shows it: spins, shields and the player's
/// metadata (name, avatar, rank points), kept up to date by whoever gets fresher values. It starts
/// from the login and takes the player state of each later server reply.
/// </summary>
public class GameManager : JellySingletonHolder<GameManager, GameManager>
{
    [SerializeField] private int _inviteSpinBonus;

    public int Spins { get; set; }

    public int Shields { get; set; }

    public SimplePlayer PlayerMetadata { get; set; } = new SimplePlayer();

    public string InviteSpinBonusFormatted
    {
        get { return "+" + _inviteSpinBonus; }
    }

    private void Start()
    {
        LoginResponse loginResponse = LoginResponseContainer.LoginResponse;
        CKMClient ckmClient = JellyServiceLocator.CkmClient;
        PlayerMetadata = loginResponse.PlayerMetaData;
        JellyServiceLocator.GameplayContext.GetInstance<ICkmClientPirateAvatarResponseHandler>().HandleLoginResponse(loginResponse);
        TakePlayerState(ckmClient.LatestPlayerImage);
        ckmClient.OnServerResponse += OnServerResponse;

        SpinBar.Instance.UpdateSpinsBarVisual(Spins, false);
        SpinBar.Instance.ShowNextSpinTimer(Spins);
        GUIManager.Instance.UpdateCash(ckmClient.LatestPlayerImage.Cash, false);
        GUIManager.Instance.UpdatePlayerName(PlayerMetadata.Name);
        GUIManager.Instance.UpdateStars();
        IMainMenuInteractionInterface mainMenu = JellyServiceLocator.MainMenuInterface;
        mainMenu.SetPlayerName(PlayerMetadata.Name);
        mainMenu.UpdateStarsAmount((int)PlayerMetadata.RankPoints);
        JellyServiceLocator.GameplayContext.GetInstance<CashBarView>().UpdateStarsText(PlayerMetadata.RankPoints.ToString("N0"));
    }

    private void OnDestroy()
    {
        CKMClient ckmClient = JellyServiceLocator.CkmClient;
        if (ckmClient != null)
        {
            ckmClient.OnServerResponse -= OnServerResponse;
        }
    }

    private void OnServerResponse(BaseServerResponse response)
    {
        if (response.PlayerState != null)
        {
            TakePlayerState(response.PlayerState);
        }
    }

    private void TakePlayerState(PlayerState playerState)
    {
        Spins = playerState.Spins;
        Shields = playerState.Shields;
        JellyServiceLocator.MainMenuInterface.UpdatePlayerCash(playerState.Cash);
    }
}
