/*
 * Spawns a chest for each prize at the slot with the same index and starts that chest's reveal
 * animation. Prize i goes to _prizeLocations[i], so the list must be no longer than the slots
 * array. A prize whose type has no prefab is skipped: its slot stays empty, and later prizes keep
 * their own indices.
 */
using System;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.ScriptableObjectTypes.MiniGames.BombStrike;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Utils;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike {
    public class BombStrikePrizeView : View
    {
        [SerializeField]
        Transform[] _prizeLocations;

        [SerializeField]
        BombStrikePrizePrefabs _bombStrikePrizePrefabs;

        
        public void ShowPrizes(List<BombStrikePrizeData> prizes, bool isAtSea) {
            for (var i = 0; i < prizes.Count; i++) {
                var chestPrefab = _bombStrikePrizePrefabs.GetPrizesPrefabByType(prizes[i].Type);
                if (chestPrefab == null) {
                    continue;
                }

                var prizeData = prizes[i];
                var chest = Instantiate(chestPrefab, _prizeLocations[i]);
                // The data is set before the reveal starts, so a later tap or timeout dispatches
                // this prize.
                InitPrizePrefabData(chest.gameObject, prizeData, _prizeLocations[i]);
                
                chest.PlayShowChestsAnimation(isAtSea);
            }
        }


        void InitPrizePrefabData(GameObject prizePrefab, BombStrikePrizeData prizeData, Transform location) {
            var chestView = prizePrefab.GetComponent<BombStrikePrizeChestView>();
            if (chestView != null) {
                chestView.InitChestData(prizeData, location);
            } else {
                // A prefab without a chest view is logged as an error and is not initialised, but
                // its animation still plays.
                Debugger.Log("Something went wrong with initializing the chest prize data", Debugger.LogLevelType.Error, 
                    PirateKings.Assets.Scripts.Utils.LogEntryCategory.MiniGameBombStrike);
            }
        }
    }
}
