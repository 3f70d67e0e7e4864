/*
 * Two challenge enums; each one's first member, value 0, is its default.
 */
namespace Web_Service.ServerObjects.DataObjects
{
    public enum ChallengeRedirectActionType
    {
        None,
        Store
    }

    public enum ChallengeType
    {
        Generic,
        Raffle
    }
}
