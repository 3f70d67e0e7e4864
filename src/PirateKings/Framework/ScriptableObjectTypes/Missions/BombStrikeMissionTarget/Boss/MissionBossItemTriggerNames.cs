using System;
using UnityEngine;

namespace PirateKings.Framework.ScriptableObjectTypes.Missions.BombStrikeMissionTarget.Boss
{
    /// <summary>
    /// The base animator trigger name of each boss part, by placement (location) id.
    /// </summary>
    public class MissionBossItemTriggerNames : ScriptableObject
    {
        [SerializeField]
        private PlacementTrigger[] _placementTriggers;

        /// <summary>
        /// Null when the placement has no trigger name.
        /// </summary>
        public string GetTriggerForPlacementId(int placementId)
        {
            foreach (var placementTrigger in _placementTriggers)
            {
                if (placementTrigger.PlacementId == placementId)
                {
                    return placementTrigger.TriggerBaseName;
                }
            }

            return null;
        }

        [Serializable]
        private class PlacementTrigger
        {
            public int PlacementId;
            public string TriggerBaseName;
        }
    }
}
