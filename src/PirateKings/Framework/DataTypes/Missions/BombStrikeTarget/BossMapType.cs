/*
 * Boss map kinds, Ocean one and Land two; zero is unnamed.
 */
namespace PirateKings.Framework.DataTypes.Missions.BombStrikeTarget
{
    public enum BossMapType
    {
        Ocean = 1,
        Land = 2
    }
}
