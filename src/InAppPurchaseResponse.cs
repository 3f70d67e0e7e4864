/// <summary>
/// The server's verdict on a store purchase it was asked to validate.
/// </summary>
public class InAppPurchaseResponse : BaseServerResponse
{
    public enum ResponseCodeType
    {
        Approved,
        Declined
    }

    public ResponseCodeType ResponseCode;
}
