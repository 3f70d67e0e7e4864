/*
 * Wires the nav button in three ways. A click dispatches CollectionsEntranceSignal with the
 * NavButton trigger. UpdateNavButtonNewIndicatorSignal sets the view's new-cards count.
 * CardNewStateChangedSignal makes the service check for new cards.
 */
using PirateKings.Collections.Signals;
using PirateKings.Collections.Views;
using PirateKings.Framework.DataTypes.Collections;
using strange.extensions.mediation.impl;

namespace PirateKings.Collections.Mediators
{
    /// <summary>
    /// The nav button opens the album; its new-cards count follows the collections service.
    /// </summary>
    public class CollectionsNavButtonMediator : Mediator
    {
        [Inject] public CollectionsNavButtonView View { get; set; }
        [Inject] public ICollectionsService CollectionsService { get; set; }
        [Inject] public CollectionsEntranceSignal CollectionsEntranceSignal { get; set; }
        [Inject] public UpdateNavButtonNewIndicatorSignal UpdateNavButtonNewIndicatorSignal { get; set; }
        [Inject] public CardNewStateChangedSignal CardNewStateChangedSignal { get; set; }

        public override void OnRegister()
        {
            View.Clicked += OnClicked;
            UpdateNavButtonNewIndicatorSignal.AddListener(View.SetNewCardsCount);
            CardNewStateChangedSignal.AddListener(CollectionsService.CheckForNewCards);
            // One check runs right away, so the count is set when the button registers, not only
            // after the next card change.
            CollectionsService.CheckForNewCards();
        }

        public override void OnRemove()
        {
            View.Clicked -= OnClicked;
            // Removal passes the same method groups. Delegates made from the same method and
            // target compare equal, so these are the listeners that get removed.
            UpdateNavButtonNewIndicatorSignal.RemoveListener(View.SetNewCardsCount);
            CardNewStateChangedSignal.RemoveListener(CollectionsService.CheckForNewCards);
        }

        private void OnClicked()
        {
            CollectionsEntranceSignal.Dispatch(OpenAlbumTriggerType.NavButton);
        }
    }
}
