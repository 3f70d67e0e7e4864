using PirateKings.Collections.Definitions;

namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The tutorial's pack; no packs once the tutorial cards were already granted.
    /// </summary>
    public class GrantCollectionsTutorialCardsResponse : BaseServerResponse
    {
        public CollectiblesTriggerData CollectiblesTriggerData;
    }
}
