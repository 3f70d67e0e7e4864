using System;
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames.AfterPurchase3Chests;

namespace PirateKings.Framework.ScriptableObjectTypes
{
    /// <summary>
    /// Chests set in the editor for trying the three-chests game without the server.
    /// </summary>
    public class MiniGameAfterPurchase3ChestsMockData : BaseMockDataScriptableObject<MiniGameAfterPurchase3ChestsMockData>
    {
        public List<ChestMockData> ChestsMockData = new List<ChestMockData>();

        [Serializable]
        public class ChestMockData
        {
            public MiniGameAfterPurchaseRewardType GiftType;
            public long GiftAmount;
            public bool IsWon;
        }
    }
}
