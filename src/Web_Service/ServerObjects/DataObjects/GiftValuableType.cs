/*
 * Serializable kinds of gift content; Unknown is first, so an unset value reads as Unknown.
 */
using Web_Service.ServerObjects.DataObjects;

namespace Web_Service.ServerObjects.DataObjects
{
    [System.Serializable]
    public enum GiftValuableType
    {
        Unknown,
        Cash,
        Spins,
        Shield,
        SlotCoin,
        Bombs,
        Avatar,
        Powerup,
        Cards
    }
}
