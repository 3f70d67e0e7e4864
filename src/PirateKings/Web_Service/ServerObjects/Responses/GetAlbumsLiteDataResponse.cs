using PirateKings.Collections.Definitions;

namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player's albums without their sets, the collections tutorial's state and the art of its
    /// intro popup.
    /// </summary>
    public class GetAlbumsLiteDataResponse : BaseServerResponse
    {
        public AlbumsLiteData AlbumsLiteData;
        public bool IsTutorialCompleted;
        public string TutorialPopupBgUrl;
        public string TutorialPopupBtnUrl;
    }
}
