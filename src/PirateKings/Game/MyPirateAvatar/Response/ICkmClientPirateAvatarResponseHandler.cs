using Assets.Scripts.Web_Service.ServerObjects.Responses;

namespace PirateKings.Game.MyPirateAvatar.Response
{
    /// <summary>
    /// Takes the avatars named in server replies into the avatars inventory.
    /// </summary>
    public interface ICkmClientPirateAvatarResponseHandler
    {
        void HandleGenericResponse(BaseServerResponse response);
        void HandleBuyPirateAvatarResponse(BuyPirateAvatarResponse response);
        void HandleLoginResponse(LoginResponse response);
        void HandleStealResponse(StealResponse response);
        void HandleSpinWheelResponse(SpinWheelResponse response);
    }
}
