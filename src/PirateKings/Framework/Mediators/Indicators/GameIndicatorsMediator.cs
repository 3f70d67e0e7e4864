/*
 * Builds the indicator bar once, when the mediator registers. A lazy sequence yields the prefabs
 * that the login variables and the player's island level allow, in a fixed order: powerups,
 * gifting, bomb strike, missions. PlaceIndicators instantiates them into the four placeholders in
 * that order, and View.Show runs only after placing.
 */
using System.Collections.Generic;
using PirateKings.Framework.Views.Indicators;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Mediators.Indicators
{
    /// <summary>
    /// Fills the bar's placeholders, in order, with the indicators of the features the login
    /// turned on: powerups, gifting, bomb strike (the disabled one below its island level) and
    /// missions from their island level. Then shows the bar.
    /// </summary>
    public class GameIndicatorsMediator : Mediator
    {
        [Inject] public GameIndicatorsView View { get; set; }
        [Inject] public CKMClient CkmClient { get; set; }

        public override void OnRegister()
        {
            PlaceIndicators();
            View.Show();
        }

        private void PlaceIndicators()
        {
            // There are four slots. The loop returns once all are used, so a fifth enabled
            // indicator would get no slot.
            RectTransform[] placeholders = { View.FirstIconPlaceholder, View.SecondPlaceholder, View.ThirdPlaceholder, View.ForthPlaceholder };
            int next = 0;
            foreach (GameObject prefab in EnabledIndicatorPrefabs())
            {
                if (next == placeholders.Length)
                {
                    return;
                }

                // Passing false for worldPositionStays places the copy by its prefab-local
                // transform under the placeholder.
                Instantiate(prefab, placeholders[next++], false);
            }
        }

        private IEnumerable<GameObject> EnabledIndicatorPrefabs()
        {
            ClientABVariables variables = LoginResponseContainer.LoginResponse.Variables;
            // Without an island image the level counts as 0. For example, with
            // missions_min_island_level 3 the missions indicator is skipped, and a positive
            // min_bs_island_level gives the disabled bomb strike prefab.
            int islandLevel = CkmClient.LatestPlayerIslandImage == null ? 0 : CkmClient.LatestPlayerIslandImage.Level;

            if (variables.powerups_enabled)
            {
                yield return View.PowerupsIndicatorPrefab;
            }

            if (variables.gifting_enabled)
            {
                yield return View.GiftingIndicatorPrefab;
            }

            if (LoginResponseContainer.IsBombStrikeFeatureEnabled)
            {
                // When the feature is on, bomb strike always takes a slot. For example, level 2
                // with a minimum of 5 yields the disabled prefab, and level 5 yields the normal
                // one.
                yield return islandLevel >= variables.min_bs_island_level ? View.BombStrikeIndicatorPrefab : View.DisabledBombStrikeIndicatorPrefab;
            }

            if (islandLevel >= variables.missions_min_island_level)
            {
                yield return View.MissionsIndicatorPrefab;
            }
        }
    }
}
