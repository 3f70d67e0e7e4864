/*
 * Manages BombStrike health bars keyed by item id. It registers the same pair list that
 * PopulateLocations returns, enables or disables all bars but one, hides bars, and shows damage
 * numbers at a world hit position.
 */
using System.Collections.Generic;
using RSG;
using UnityEngine;

namespace PirateKings.Framework.Services.MiniGame.BombStrike
{
    public interface IBombStrikeUiComponentsService
    {
        void RegisterHealthBars(List<HealthBarItemPair> healthBarItemPairs);
        void UnRegisterAndDestroyHealthBar(string itemId);
        void SetAllHealthBarsDisableButOne(string itemId);
        void SetAllHealthBarsEnabledButOne(string itemId);
        void SetAllHealthBarsEnabled();
        IPromise HideHealthBar(string itemId);
        void HideAllHealthBarsWithDelay();
        void ShowAllHealthBarsWithDelay();
        void DisplayDamageAmount(int damageAmount, Vector3 bombHitWorldPosition);
    }
}
