/*
 * Race valuables 1 to 5, matching MissionValuableType's names and values.
 */
namespace PirateKings.Framework.DataTypes.Race
{
    public enum RaceValuableType
    {
        Cash = 1,
        Spins = 2,
        Shield = 3,
        DailyCoin = 4,
        CardsPack = 5
    }
}
