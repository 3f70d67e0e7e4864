/*
 * Kinds of in-app purchase, with None first as the default value.
 */
namespace PirateKings
{
    public enum InAppType
    {
        None,
        Cash,
        Spins,
        Bundle
    }
}
