/*
 * Mission valuables 1 to 5, identical in names and values to RaceValuableType.
 */
namespace PirateKings.Framework.DataTypes.Missions
{
    public enum MissionValuableType
    {
        Cash = 1,
        Spins = 2,
        Shield = 3,
        DailyCoin = 4,
        CardsPack = 5
    }
}
