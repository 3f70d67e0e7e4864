/*
 * Values are explicit; 1 has no member, only 0 and 2.
 */
namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    public enum WinnersWheelPrizeType
    {
        None = 0,
        Pinata = 2
    }
}
