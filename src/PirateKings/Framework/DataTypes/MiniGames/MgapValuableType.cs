/*
 * Valuable kinds numbered from one; zero matches no member.
 */
namespace PirateKings.Framework.DataTypes.MiniGames
{
    public enum MgapValuableType
    {
        Cash = 1,
        Spins = 2
    }
}
