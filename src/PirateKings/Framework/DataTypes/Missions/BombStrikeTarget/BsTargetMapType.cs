/*
 * Target maps 0 to 4; MissionTargetType's first five members share these names and values.
 */
namespace PirateKings.Framework.DataTypes.Missions.BombStrikeTarget
{
    public enum BsTargetMapType
    {
        None = 0,
        BombStrikeIslandsMap = 1,
        BombStrikeOceanMap = 2,
        BombStrikeClassic = 3,
        BombStrikeTowerDefence = 4
    }
}
