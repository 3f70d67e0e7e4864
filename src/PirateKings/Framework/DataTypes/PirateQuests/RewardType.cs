/*
 * Quest reward kinds, implicitly 0 to 4, with Cash first as the default.
 */
namespace PirateKings.Framework.DataTypes.PirateQuests
{
    public enum RewardType
    {
        Cash,
        Spin,
        DailyCoin,
        Star,
        Cards
    }
}
