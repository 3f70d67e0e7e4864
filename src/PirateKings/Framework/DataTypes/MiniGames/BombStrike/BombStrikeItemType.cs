/*
 * Bomb strike item types, grouped by map region, with explicit values. Land items use 11, 22 or
 * five-digit numbers, while ocean and end game items fall between 100 and 120. BsTargetItemType
 * repeats these names with the same values.
 */
namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    public enum BombStrikeItemType
    {
        None = 0,

        #region ISLANDS_MAP
        Tower = 11,
        BigFort = 22,
        BigFortC = 10052,
        BigFortD = 10062,
        SmallLightHouse = 10011,
        TowerSkull = 10021,
        SmallWatchSpike = 10031,
        SmallWatch = 10041,
        TowerSquare = 10092,
        SmallHalloweenTowerA = 10101,
        SmallHalloweenTowerB = 10111,
        LargeHalloweenFort = 10122,
        LandRegLVillageA = 10132,
        LandRegM_Tower_B = 10142,
        LandXMASRegLIceFort = 10152,
        LandXMASRegSIceTower = 10161,
        #endregion

        #region OCEAN_MAP
        /// <summary>
        /// Declaration order differs from numeric order here, so each member is defined by its
        /// assigned value, not its position.
        /// </summary>
        Raft = 100,
        RaftA = 105,
		RaftTypeC = 116,
        Ship = 101,
        ShipA = 106,
		ShipTypeC = 111,
		BigShip = 102,
        BigShipA = 107,
		BigShipTypeB = 110,
		CanonShip = 103,
		CanonTypeC = 109,
		SailTypeA = 112,
		SailTypeB = 120,
        GoldShip = 104,
        Sea_VIP_L_GoldShip_B = 117,
        Sea_VIP_L_GoldShip_C = 118,
        Sea_BLKF_VIP_M_GoldShip_A = 119,
        #endregion

        #region END_GAME_MAP 
        CanoeTypeA = 113,
        CanoeType = 115,
        #endregion
    }
}
