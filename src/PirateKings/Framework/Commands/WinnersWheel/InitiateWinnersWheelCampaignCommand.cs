/*
 * Decides whether the player may see the Winners Wheel, fetches the campaign data from the server
 * and turns it into view data, then shows, swaps or removes the wheel through the view manager.
 * Execute checks an island-level gate, retains the command and chains GetWinnersWheelData into
 * HandleWinnersWheelVisualData. Each unusable server reply resolves the promise with null rather
 * than rejecting it, so null stands for "no wheel" further down the chain. Exceptions thrown in
 * the chain go to OnFailed, and Release dispatches WinnersWheelInitiationEndedSignal so listeners
 * learn that the flow is over.
 */
#region

using MideRel.Extensions;
using strange.extensions.command.impl;
using System;
using System.Collections.Generic;
using PirateKings.Web_Service.ServerObjects.Responses;
using UnityEngine;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Framework.Managers.WinnersWheel;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Signals.WinnersWheel;
using PirateKings.Utils;
using RSG;

#endregion

namespace PirateKings.Framework.Commands.WinnersWheel
{
    public class InitiateWinnersWheelCampaignCommand : Command
    {
        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public IWinnersWheelViewManager WinnersWheelViewManager { get; set; }

        [Inject]
        public WinnersWheelInitiationEndedSignal WinnersWheelInitiationEndedSignal { get; set; }

        public InitiateWinnersWheelCampaignCommand()
        {

        }

        public override void Execute()
        {
            // The login response must carry variables and the latest island image must be known
            // before its Level is compared. For example, with ww_min_island_level 5, a player at
            // level 4 stops here and a player at level 5 goes on. Short-circuiting keeps a null
            // island image from being read.
            bool isPlayerAllowedToSeeWinnersWheel = LoginResponseContainer.HasVariables 
                && CkmClient.LatestPlayerIslandImage != null 
                && CkmClient.LatestPlayerIslandImage.Level >= LoginResponseContainer.LoginResponse.Variables.ww_min_island_level;
            if (!isPlayerAllowedToSeeWinnersWheel)
            {
                return;
            }

            // Retain keeps the command alive across the asynchronous server call, and
            // Done(Release) at the end of the chain lets it go once the view work has finished.
            Retain();
            GetWinnersWheelData()
                .Then(visualData => HandleWinnersWheelVisualData(visualData))
                .Catch(OnFailed)
                .Done(Release);
        }

        private IPromise<WinnersWheelVisualData> GetWinnersWheelData()
        {
            Promise<WinnersWheelVisualData> promise = new Promise<WinnersWheelVisualData>();
            // The promise is resolved only inside this callback, so the chain waits for the server
            // reply before any view work starts.
            CkmClient.GetWinnersWheelCampaignData(response => { HandleWinnersWheelDataResponse(response, promise); });
            return promise;
        }

        /// <summary>
        /// There are four cases. If the wheel is shown and there is no new data, it is disposed. If
        /// it is shown and there is data, the back view is refreshed and the new manager data is
        /// swapped in. If it is not shown and there is no data, nothing happens. If it is not shown
        /// and there is data, both faces are set up and the show animation plays. The returned
        /// promise holds Release back until the swap or animation completes.
        /// </summary>
        private IPromise HandleWinnersWheelVisualData(WinnersWheelVisualData visualData)
        {
            bool isWinnersWheelActive = WinnersWheelViewManager.IsWinnersWheelActive;
            bool hasVisualData = visualData != null;
            if (isWinnersWheelActive)
            {
                if (!hasVisualData)
                {
                    WinnersWheelViewManager.DisposeWinnersWheelView();
                    return Promise.Resolved();
                }

                SetupWinnersWheelBackView(visualData);
                return WinnersWheelViewManager.SwapWinnersWheel(visualData.WWViewManagerData);
            }


            if (!hasVisualData)
            {
                return Promise.Resolved();
            }


            SetupWinnersWheelFrontView(visualData);
            SetupWinnersWheelBackView(visualData);
            return WinnersWheelViewManager.PlayShowAnimation();
        }

        private void HandleWinnersWheelDataResponse(GetWinnersWheelCampaignResponse response, Promise<WinnersWheelVisualData> promise)
        {
            // Server failures, missing bar data and invalid data all resolve with null and never
            // reject. Only an InvalidResponse result or a failed IsDataValid check is logged.
            var result = ServerResponseHandler.GetResult(response);
            if (result != ServerResponseResult.Success)
            {
                if (result == ServerResponseResult.InvalidResponse)
                {
                    ServerResponseHandler.LogInvalidServerResponse("GetWinnersWheelCampaignData", response, LogEntryCategory.WinnersWheel, 
                        CrashlyticsCustomExceptionType.WinnersWheel, true);                   
                }
                promise.Resolve(null);
            }
            else if (response.WheelBarData == null)
            {
                promise.Resolve(null);
            }
            else if (!response.IsDataValid())
            {
                const string error = "Failed to get Winners Wheel data - Received response, but data is invalid";
                CrashlyticsCustomLogsManager.Log("GetWinnersWheelCampaignData response: " + response);
                ServerResponseHandler.LogFailure(LogEntryCategory.WinnersWheel, CrashlyticsCustomExceptionType.WinnersWheel, 
                    "InvalidData", error, true);
                promise.Resolve(null);
            }
            else
            {
                // Analytics data is cached only on this path, after the response has passed
                // validation.
                WinnersWheelViewManagerData wwViewManagerData = WinnersWheelViewManagerData.CreateFromServerData(response);
                WinnersWheelBackViewData wwBackViewData = WinnersWheelBackViewData.CreateFromServerData(response.WheelBarData.PrizeDisplay);
                WinnersWheelVisualData visualData = new WinnersWheelVisualData(wwViewManagerData, wwBackViewData);
                SetAnalyticsData(response);
                promise.Resolve(visualData);
            }
        }

        private void SetupWinnersWheelFrontView(WinnersWheelVisualData visualData)
        {
            WinnersWheelViewManager.SetupWinnersWheelWithIcon(visualData.WWViewManagerData);
        }

        private void SetupWinnersWheelBackView(WinnersWheelVisualData visualData)
        {
            WinnersWheelBackViewData backViewData = visualData.WWBackViewData;
            // Only one or two prizes fill a back view. Null data, an empty list or more than two
            // prizes leave the back view as it is.
            bool hasNoPrizes = backViewData == null || backViewData.Prizes.IsNullOrEmpty();
            if (hasNoPrizes)
            {
                return;
            }

            List<WinnersWheelPrizeData> backViewPrizes = backViewData.Prizes;
            if (backViewPrizes.Count == 1)
            {
                WinnersWheelViewManager.SetupSingleRowBackView(backViewData.PrizeText, backViewPrizes[0]);
            }
            else if(backViewPrizes.Count == 2)
            {
                WinnersWheelViewManager.SetupDoubleRowBackView(backViewData.PrizeText, backViewPrizes[0], backViewPrizes[1]);
            }
        }

        /// <summary>
        /// Every path that ends in Release tells listeners that the initiation has ended before the
        /// command is let go.
        /// </summary>
        public override void Release()
        {
            WinnersWheelInitiationEndedSignal.Dispatch();
            base.Release();
        }

        /// <summary>
        /// Logs the exception locally and to Crashlytics, dispatches the end signal and marks the
        /// command as failed.
        /// </summary>
        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.WinnersWheel);
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.WinnersWheel,
                "InitiateWinnersWheelCampaignCommand.Exception", exception.Message);
            WinnersWheelInitiationEndedSignal.Dispatch();
            Fail();
        }

        /// <summary>
        /// Copies bar and campaign figures into the analytics cache; the progress-bar points target
        /// is taken from TotalTokensAmount.
        /// </summary>
        private void SetAnalyticsData(GetWinnersWheelCampaignResponse response)
        {
            WinnersWheelAnalyticsData analyticsData = new WinnersWheelAnalyticsData
            {
                BarIndex = response.WheelBarData.BarIndex,
                BarsCount = response.CampaignData.BarsCount,
                Cap = response.CampaignData.Cap,
                SpinsValue = response.WheelBarData.SpinsValue,
                ProgressBarPointsTarget = response.WheelBarData.TotalTokensAmount
            };
            AnalyticsManager.CacheWWData(analyticsData);
        }
    }
}
