namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The sender of a gift, named by the sender's secret key.
    /// </summary>
    public class GiftPlayer
    {
        public string PlayerId;
    }
}
