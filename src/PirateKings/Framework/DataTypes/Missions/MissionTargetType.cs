/*
 * Mission target kinds numbered implicitly, so BombStrikeBossBigFort_1 is 7, and inserting a
 * member earlier would shift later values.
 */
namespace PirateKings.Framework.DataTypes.Missions
{
    public enum MissionTargetType
    {
        None,
        BombStrikeIslandsMap,
        BombStrikeOceanMap,
        BombStrikeClassic,
        BombStrikeTowerDefence,
        BombStrikeBossShip,
        BuildIsland,
        BombStrikeBossBigFort_1
    }
}
