namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One prize the server gave for a destroyed item.
    /// </summary>
    public class BombStrikePrizeServerData
    {
        public BombStrikePrizeType Type;
        public long Amount;
    }
}
