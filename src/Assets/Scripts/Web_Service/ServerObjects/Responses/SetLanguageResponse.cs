using PirateKings.Framework.DataTypes;

namespace Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The server's data localized for the language just set.
    /// </summary>
    public class SetLanguageResponse : BaseServerResponse
    {
        public ChestClientData WoodenChest;
    }
}
