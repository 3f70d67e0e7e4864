namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// A gift box the player can send to friends.
    /// </summary>
    public class GiftBoxData
    {
        public string GiftId;
        public string Title;
        public string Description;
    }
}
