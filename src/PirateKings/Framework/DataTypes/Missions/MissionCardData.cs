/*
 * Holds one mission card: its title, grand prize, ordered targets, prize totals gathered so far
 * and a per-mission flag on the device saying the card was opened. A card is built once from a
 * server response or from mock data, and each target gets its list position as its index. From
 * then on the current target is never stored; it is found each time as the first target not yet
 * completed, and AdvanceCurrentTargetState moves it forward by changing statuses. Collected prizes
 * are only added to or cleared, and readers get a copy. The opened flag lives in PlayerPrefs under
 * a key made from MissionId, so MissionId must be set before any local-state call.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.ScriptableObjectTypes;
using PirateKings.Web_Service.ServerObjects.Responses;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.Missions
{
    /// <summary>
    /// The mission card: title, grand prize, targets in order with their state, the prizes collected
    /// in the targets so far, and whether the player has opened the card before (kept on the device
    /// per mission).
    /// </summary>
    public class MissionCardData
    {
        /// <summary>
        /// Filled with MissionId, so a mission with id "m7" uses the key "MissionCardOpened_m7" and
        /// each mission keeps its own flag.
        /// </summary>
        private const string CARD_OPENED_KEY_FORMAT = "MissionCardOpened_{0}";

        /// <summary>
        /// Kept in mission order; a target's position here equals the TargetIndex it was built
        /// with.
        /// </summary>
        private List<MissionTargetInfo> _targets = new List<MissionTargetInfo>();
        /// <summary>
        /// Running total per prize type; a type that was never added has no entry rather than a
        /// zero.
        /// </summary>
        private Dictionary<PrizeType, long> _collectedPrizes = new Dictionary<PrizeType, long>();

        public string MissionId { get; private set; }

        public string MissionTitle { get; private set; }

        public List<MissionValuableGift> GrandPrize { get; private set; }

        public MissionVisualData VisualData { get; private set; }

        public int TargetsAmount
        {
            get { return _targets.Count; }
        }

        public static MissionCardData CreateMissionCardDataFromServer(GetMissionDataResponse response)
        {
            // Targets are read from Targets without a null check, so the response must carry a
            // list, even an empty one.
            var missionData = response.MissionData;
            var data = new MissionCardData
            {
                MissionId = missionData.MissionId,
                MissionTitle = missionData.MissionTitle,
                GrandPrize = ToGifts(missionData.GrandPrize)
            };

            // The loop counter becomes the target's index, so the server's list order sets the
            // play order.
            for (var i = 0; i < missionData.Targets.Count; i++)
            {
                var target = missionData.Targets[i];
                data._targets.Add(new MissionTargetInfo(i, target.TargetId, target.TargetType, target.Status, ToGifts(target.Prizes)));
            }

            return data;
        }

        public static MissionCardData CreateMissionCardDataFromMock(string missionId, MissionMockData missionMockData)
        {
            var data = new MissionCardData
            {
                MissionId = missionId,
                MissionTitle = missionMockData.MissionTitle,
                GrandPrize = new List<MissionValuableGift>()
            };

            // A null list gives a card with no targets.
            var targetTypes = missionMockData.TargetTypes ?? new MissionTargetGameType[0];
            for (var i = 0; i < targetTypes.Length; i++)
            {
                // Only the first mock target starts as current, so with three types the statuses
                // are Current, Locked, Locked.
                var status = i == 0 ? MissionTargetStatus.Current : MissionTargetStatus.Locked;
                // The id is the mission id plus the position, so mission "m1" gets "m1_0", "m1_1"
                // and so on. Null prizes become an empty list in the constructor.
                data._targets.Add(new MissionTargetInfo(i, missionId + "_" + i, targetTypes[i], status, null));
            }

            return data;
        }

        public MissionCardData Clone()
        {
            // MemberwiseClone copies the plain members; the lines after it give the clone its own
            // collections, so a status change or prize total on the clone leaves the source
            // unchanged.
            var clone = (MissionCardData)MemberwiseClone();
            clone._targets = _targets.ConvertAll(target => target.Clone());
            clone._collectedPrizes = new Dictionary<PrizeType, long>(_collectedPrizes);
            clone.GrandPrize = new List<MissionValuableGift>(GrandPrize);
            return clone;
        }

        public void UpdateVisualData(MissionVisualData visualData)
        {
            VisualData = visualData;
        }

        #region Targets

        /// <summary>
        /// The first target not completed yet; the last target once all are completed.
        /// </summary>
        public int GetCurrentTargetIndex()
        {
            // With statuses Completed, Current, Locked this is 1. With three targets all Completed
            // FindIndex gives -1 and the result is 2. With no targets the result is -1.
            var index = _targets.FindIndex(target => target.Status != MissionTargetStatus.Completed);
            return index < 0 ? _targets.Count - 1 : index;
        }

        public MissionTargetInfo GetTargetInfo(int targetIndex)
        {
            return _targets[targetIndex];
        }

        public bool IsLastTarget(int targetIndex)
        {
            return targetIndex == _targets.Count - 1;
        }

        /// <summary>
        /// Completes the current target and makes the next one current.
        /// </summary>
        public void AdvanceCurrentTargetState()
        {
            // When every target is already completed this is the last one, so the call marks it
            // Completed again and changes nothing else.
            var index = GetCurrentTargetIndex();
            _targets[index].SetStatus(MissionTargetStatus.Completed);
            // The bound check keeps the last target from trying to make a target past the end
            // current.
            if (index + 1 < _targets.Count)
            {
                _targets[index + 1].SetStatus(MissionTargetStatus.Current);
            }
        }

        #endregion

        #region Local state

        public bool GetMissionCardOpenedLocalState()
        {
            // A key that was never written reads as 0, so a card that was never saved counts as
            // not opened.
            return PlayerPrefs.GetInt(CardOpenedKey, 0) == 1;
        }

        public void SaveMissionCardOpenedLocalState()
        {
            PlayerPrefs.SetInt(CardOpenedKey, 1);
            // Save writes the change to storage at once, so the flag is still there if the app
            // stops before a later save.
            PlayerPrefs.Save();
        }

        public void RemoveMissionCardLocalData()
        {
            PlayerPrefs.DeleteKey(CardOpenedKey);
            PlayerPrefs.Save();
        }

        private string CardOpenedKey
        {
            get { return string.Format(CARD_OPENED_KEY_FORMAT, MissionId); }
        }

        #endregion

        #region Collected prizes

        public Dictionary<PrizeType, long> GetTotalCollectedPrizes()
        {
            // A copy, so callers can read or change it without touching the card's own totals.
            return new Dictionary<PrizeType, long>(_collectedPrizes);
        }

        public void AddToCollectedPrizes(PrizeType prizeType, long amount)
        {
            long collected;
            // When the type is missing, TryGetValue leaves collected at 0, so adding Cash 100 and
            // then 50 gives 150.
            _collectedPrizes.TryGetValue(prizeType, out collected);
            _collectedPrizes[prizeType] = collected + amount;
        }

        public void ClearCollectedPrizes()
        {
            _collectedPrizes.Clear();
        }

        #endregion

        /// <summary>
        /// A null server list maps to an empty list, so GrandPrize and target prizes are never
        /// null.
        /// </summary>
        private static List<MissionValuableGift> ToGifts(List<MissionValuableServerData> serverGifts)
        {
            var gifts = new List<MissionValuableGift>();
            if (serverGifts != null)
            {
                foreach (var gift in serverGifts)
                {
                    gifts.Add(new MissionValuableGift(gift.Type, gift.Amount));
                }
            }

            return gifts;
        }
    }
}
