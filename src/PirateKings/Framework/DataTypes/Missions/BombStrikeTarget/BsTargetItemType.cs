namespace PirateKings.Framework.DataTypes.Missions.BombStrikeTarget
{
	/// <summary>
	/// Empty and Any (0 and 1), BigFortA (10072) and BigCatapult (10082) exist only here. Shared
	/// names keep BombStrikeItemType's values. Unknown stands for a type number the client does not
	/// know; SmallBomb and BigBomb name the default items of fixed small and big locations.
	/// </summary>
	public enum BsTargetItemType
    {
        Unknown = -1,
        Empty = 0,
        Any = 1,
        SmallBomb = 2,
        BigBomb = 3,

        #region ISLANDS_MAP

        Tower = 11,
        BigFortA = 10072,
        BigFort = 22,
        BigFortC = 10052,
        BigFortD = 10062,
        SmallLightHouse = 10011,
        TowerSkull = 10021,
        SmallWatchSpike = 10031,
        SmallWatch = 10041,
        BigCatapult = 10082,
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
		GoldShip = 104,
        Sea_VIP_L_GoldShip_B = 117,
        Sea_VIP_L_GoldShip_C = 118,
		SailTypeA = 112,
		SailTypeB = 120,
        /// <summary>
        /// Listed under OCEAN_MAP here but under END_GAME_MAP in BombStrikeItemType.
        /// </summary>
        CanoeTypeA = 113,
        CanoeType = 115,
        Sea_BLKF_VIP_M_GoldShip_A = 119
        #endregion
	}
}
