/*
 * Holds the product id and request id of a Facebook payment. Both are set once by the constructor
 * and are read-only afterwards.
 */
namespace MideRel.Facebook.DataTypes.SdkCallResults
{
    /// <summary>
    /// A completed Facebook web payment.
    /// </summary>
    public class FacebookSdkPayApiCallResult
    {
        public FacebookSdkPayApiCallResult(string productId, string requestId)
        {
            ProductId = productId;
            RequestId = requestId;
        }

        public string ProductId { get; private set; }
        public string RequestId { get; private set; }
    }
}
