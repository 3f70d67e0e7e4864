/*
 * Captures a finished pinata mini game for analytics. The base constructor tags it as an MGAP
 * pinata game, and the constructor copies the pinata data's values into properties that only this
 * class can set.
 */
using System.Collections.Generic;
using PirateKings.Managers.Analytics;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    public class PinataMiniGameEndData : MiniGameEndData
    {
        public PinataMiniGameEndData(MiniGameAfterPurchasePinataData pinataData) : base(AnalyticsMiniGameType.MGAP, AnalyticsMiniGameName.Pinata)
        {
            // Values are read once here, so later changes to pinataData do not appear in this
            // object.
            Duration = pinataData.TotalDuration;
            MiniGameId = pinataData.MiniGameId;
            EconomyId = pinataData.EconomyId;
            TotalPinatasPlan = pinataData.TotalPinatasCount;
            // The spawned count comes from the current pinata number, so together with
            // TotalPinatasPlan it shows how far the plan got.
            TotalPinatasSpawned = pinataData.CurrentPinataNumber;
            Prize = pinataData.ConvertRewardsDictionary();
        }

        public int Duration
        {
            get;
            private set;
        }
        public int TotalPinatasPlan
        {
            get;
            private set;
        }
        public int TotalPinatasSpawned
        {
            get;
            private set;
        }
        public string MiniGameId
        {
            get;
            private set;
        }
        public int EconomyId
        {
            get;
            private set;
        }
        public IDictionary<string, long> Prize
        {
            get; private set;
        }
    }
}
