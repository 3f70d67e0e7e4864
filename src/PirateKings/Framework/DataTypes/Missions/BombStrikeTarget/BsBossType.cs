/*
 * Boss kinds, explicitly 0 to 2, with None as the default.
 */
namespace PirateKings.Framework.DataTypes.Missions.BombStrikeTarget
{
    public enum BsBossType
    {
        None = 0,
        BigShip = 1,
        BigFort_1 = 2
    }
}
