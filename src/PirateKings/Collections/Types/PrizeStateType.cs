/*
 * Prize states; GiftIssued is zero, so it is the default value.
 */
namespace PirateKings.Collections.Types
{
    public enum PrizeStateType
    {
        GiftIssued,
        ExpiredOrClaimed,
        GiftNotIssued
    }
}
