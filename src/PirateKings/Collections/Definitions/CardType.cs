/*
 * Card kinds numbered from one; the default value zero matches no member.
 */
namespace PirateKings.Collections.Definitions
{
    public enum CardType
    {
        Simple = 1,
        Golden = 2
    };
}
