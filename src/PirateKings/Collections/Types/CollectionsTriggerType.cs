/*
 * Collections triggers numbered from one; the default value zero matches no member.
 */
namespace PirateKings.Collections.Types
{
    public enum CollectionsTriggerType
    {
        Tutorial = 1,
        Spin = 2,
        IAP = 3,
        Quest = 4
    }
}
