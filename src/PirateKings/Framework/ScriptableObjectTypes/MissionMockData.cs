/*
 * Holds plain public fields that the Unity inspector shows and saves, grouped by headers into
 * mission settings, bomb strike target settings and texts.
 */
using System;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using UnityEngine;

namespace PirateKings.Framework.ScriptableObjectTypes
{
    /// <summary>
    /// The mission the mock missions service plays without a server: the mission, its targets'
    /// games, one bomb strike target and the target texts.
    /// </summary>
    public class MissionMockData : BaseDataEditingScriptableObject<MissionMockData>
    {
        /// <summary>
        /// Defaults to a fixed id, so a newly created asset has one without any editing.
        /// </summary>
        public string MissionId = "mock-mission";
        public string MissionTitle;
        public string AssetBundleId;
        public int AssetBundleVersion;
        public int RemainingTimeInSeconds;
        public bool LoadTargetMockFromRemoteConfiguration;
        public MissionTargetGameType[] TargetTypes;

        /// <summary>
        /// The header only labels this group in the inspector; it changes nothing in how the fields
        /// below are stored.
        /// </summary>
        [Header("Bomb strike target")]
        public BsTargetMapType TargetMapType;
        public BsBossType TargetBossType;
        public int BombDamagePoints;
        public MockTargetItem[] TargetItems;

        [Header("Texts")]
        public string TargetStoryLine1;
        public string TargetStoryLine2;
        public string TargetAction;
        public string TargetGoal;
        public string TargetGoalCompletionLine1;
        public string TargetGoalCompletionLine2;
        public string TargetGoalCompletionAction;
        public string MissionGoalCompletionLine1;
        public string MissionGoalCompletionLine2;
        public string MissionGoalCompletionAction;

        /// <summary>
        /// The Serializable attribute is what lets Unity show and save the TargetItems array of
        /// this class in the inspector.
        /// </summary>
        [Serializable]
        public class MockTargetItem
        {
            public string Id;
            public BsTargetItemType Type;
            public int LocationId;
            public int MaxHp;
        }
    }
}
