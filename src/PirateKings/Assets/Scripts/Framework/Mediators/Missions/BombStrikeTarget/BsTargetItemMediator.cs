/*
 * Mediates one bomb strike target item view: it sets the item's damage state and smoke columns
 * from normalized health, chooses where bombs land and forwards clicks. Column i+1 turns on once
 * health is at or below SmokeColumnHealthActivationPoints[i], and _numberOfSmokeColumnsActive
 * records how many are lit so no column is lit twice. InitializeItem lights the columns for the
 * starting health and enables clicks. PlayItemHitFx lights at most one more column per hit.
 * HandleItemDestroyed turns off smoke and clicks before moving the view to its destroyed state.
 */
using System;
using PirateKings.Assets.Scripts.Framework.Views.Missions.BombStrikeTarget;
using RSG;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Missions.BombStrikeTarget
{
    public class BsTargetItemMediator : Mediator
    {
        [Inject] public BsTargetItemView ItemView { get; set; }
        
        /// <summary>
        /// Count of lit smoke columns. It starts at zero, is set by InitializeSmoke and rises by
        /// one for each column lit on a hit; turning smoke off on destruction leaves it unchanged.
        /// </summary>
        private int _numberOfSmokeColumnsActive;
        
        /// <summary>
        /// Raised after the click sound plays, once for each click on the item view while
        /// subscribed.
        /// </summary>
        public event Action ItemClicked; 

        public void InitializeItem(float itemHealthNormalized)
        {
            InitializeItemView(itemHealthNormalized);
            SubscribeToOnButtonClick();
        }

        /// <summary>
        /// If this hit would light a new smoke column, the bomb aims at the location matching that
        /// column; otherwise it aims at a random hit location. The check reads the count without
        /// changing it, so calling this before PlayItemHitFx with the same health gives matching
        /// results.
        /// </summary>
        public UnityEngine.Transform GetBombHitLocationByHealth(float itemHealthNormalized)
        {
            var shouldActivateSmoke = CheckIfShouldActivateSmoke(itemHealthNormalized);
            var pivot = shouldActivateSmoke
                ? ItemView.GetBombHitLocationThatCorrespondsToSmokeColumn()
                : ItemView.GetRandomBombHitLocation();
            return pivot;
        }

        public void PlayItemHitFx(float itemHealthNormalized)
        {
            ItemView.PlayItemHitFx();
            UpdateDamagedItemState(itemHealthNormalized);
        }

        /// <summary>
        /// Clicks are detached first so a destroyed item no longer raises ItemClicked;
        /// shouldAnimate passes straight to the view.
        /// </summary>
        public IPromise HandleItemDestroyed(bool shouldAnimate)
        {
            UnsubscribeFromOnButtonClicked();
            ItemView.TurnOffSmokeColumnFx();
            return ItemView.SetItemToDestroyedState(shouldAnimate);
        }

        public UnityEngine.Vector3 GetHealthBarPivotInWorldSpace()
        {          
            var pivot = ItemView.GetHealthBarPivotInWorldSpace;
            return pivot;
        }

        private void UpdateDamagedItemState(float itemHealthNormalized)
        {
            var shouldActivateSmoke = CheckIfShouldActivateSmoke(itemHealthNormalized);
            if (shouldActivateSmoke)
            {
                ActivateSmoke();
            }
        }

        private void ActivateSmoke()
        {
            ItemView.TurnOnSmokeColumnAfterBombStrike();
            _numberOfSmokeColumnsActive++;
        }

        private void SubscribeToOnButtonClick()
        {
            ItemView.ItemClicked -= OnButtonClicked;
            ItemView.ItemClicked += OnButtonClicked;
        }

        private void InitializeItemView(float itemHealthNormalized)
        {
            ItemView.InitDamageableItem();
            InitializeSmoke(itemHealthNormalized);
        }
        
        /// <summary>
        /// Walks the activation points from the last index down and lights columns for the first
        /// point the health is at or below. With points 0.75, 0.5, 0.25 and health 0.3, index 2
        /// fails and index 1 matches, so two columns light. Health above every point lights none
        /// and leaves the count at zero.
        /// </summary>
        private void InitializeSmoke(float itemHealthNormalized)
        {
            var lastIndex = ItemView.SmokeColumnHealthActivationPoints.Length - 1;
            for (int i = lastIndex; i >= 0; i--)
            {
                var healthActivationPoint = ItemView.SmokeColumnHealthActivationPoints[i];
                var shouldActivate = itemHealthNormalized <= healthActivationPoint; 
                if (shouldActivate)
                {
                    var numberOfSmokeColumnsToActivate = i + 1;
                    ItemView.TurnOnMultipleSmokeColumnsFxOn(numberOfSmokeColumnsToActivate);
                    _numberOfSmokeColumnsActive = numberOfSmokeColumnsToActivate;
                    break;
                }
            }
        }

        private void OnButtonClicked()
        {
            // The click sound plays before listeners are notified.
            JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(
                AudioManager.SoundFXType.BombStrikeBombCounterLocked, false, 0f, 1f);
            global::MideRel.Extensions.ActionExtentions.SafeInvoke(ItemClicked);
        }

        /// <summary>
        /// Returns true when the health has reached some activation point whose position is beyond
        /// the lit count. With points 0.75, 0.5, 0.25, one column lit and health 0.4, index 0 fails
        /// on the count and index 1 passes, so the result is true. ActivateSmoke then lights
        /// exactly one column.
        /// </summary>
        private bool CheckIfShouldActivateSmoke(float itemHealthNormalized)
        {
            var shouldActivateSmoke = false;
            for (int i = 0; i < ItemView.SmokeColumnHealthActivationPoints.Length; i++)
            {
                var healthActivationPoint = ItemView.SmokeColumnHealthActivationPoints[i];
                var numberOfSmokeColumns = i + 1;
                shouldActivateSmoke = itemHealthNormalized <= healthActivationPoint && _numberOfSmokeColumnsActive < numberOfSmokeColumns;
                if (shouldActivateSmoke)
                {
                    break;
                }
            }

            return shouldActivateSmoke;
        }

        private void OnDestroy()
        {
            UnsubscribeFromOnButtonClicked();
        }

        private void UnsubscribeFromOnButtonClicked()
        {
            ItemView.ItemClicked -= OnButtonClicked;
        }
    }
}
