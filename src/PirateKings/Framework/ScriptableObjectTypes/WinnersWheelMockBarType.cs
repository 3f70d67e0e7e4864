/*
 * Tiers for a mock bar. With no explicit values, Bronze is 0 and Rainbow is 3.
 */
namespace PirateKings.Framework.ScriptableObjectTypes
{
    public enum WinnersWheelMockBarType
    {
        Bronze,
        Silver,
        Gold,
        Rainbow
    }
}
