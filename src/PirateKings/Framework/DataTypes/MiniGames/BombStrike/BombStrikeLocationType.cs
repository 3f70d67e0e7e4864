/*
 * Bomb strike locations with explicit values 0 to 13, each used once. Declaration order is not
 * numeric order, so each member is identified by its assigned value.
 */
namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    public enum BombStrikeLocationType
    {
        None = 0,
        Braavos = 1,
        Drone = 3,
        Meereen = 4,
        Winterfell = 2,
        KingsLanding = 5,
        EaglesNest = 9,
        IronIslands = 10,
        KingsRoad = 6,
        OceanRoad = 7,
        DemonRoad = 8,
        DragonstoneRoad = 11,
        DothrakiRoad = 12,
        HighGardensRoad = 13
    }
}
