namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The server's answer to cancelling a purchase transaction, with the store's response code.
    /// </summary>
    public class CancelTransactionResponse : BaseServerResponse
    {
        public int ResponseCode;
    }
}
