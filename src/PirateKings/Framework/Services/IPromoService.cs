/*
 * Handles two promotional popups, A and B, selected by PromoPopupSerialNumberType. Initialize
 * receives the data for both, and ValidateData takes the tutorial flag and ClientABVariables.
 * TriggerPopupsQueue returns a bool, and queue state is exposed through HasQueuedActions and
 * HasOnlyOnePopupQueuedActions.
 */
using System;
using Assets.Scripts.Web_Service.ServerObjects;
using PirateKings.Framework.DataTypes;
using PirateKings.Web_Service.ServerObjects.Responses;

namespace PirateKings.Framework.Services
{
    public interface IPromoService
    {
        event Action Initialized;
        void Initialize(PromotionalPopupData popupA, PromotionalPopupData popupB);
        void ValidateData(bool isInTutorial, ClientABVariables variables);
        bool TriggerPopupsQueue();
        PromoValidationData GetValidationDataForPopup(PromoPopupSerialNumberType popupNumber);
        PromotionalPopupData GetDataForPopup(PromoPopupSerialNumberType popupNumber);
        void ShowPopupLinkedToNavButton();
        /// <summary>
        /// The flag tells whether the display came through the navigation button path.
        /// </summary>
        void ReportPopupSuccessfullyDisplayed(bool triggeredByNavButton);
        bool HasQueuedActions { get; }
        bool HasOnlyOnePopupQueuedActions { get; }
        bool IsInitialized { get; }
        NavigationIconData NavigationIcon { get; }
        PromotionalPopupData SourceDataPopupA { get; }
        PromotionalPopupData SourceDataPopupB { get; }
    }
}
