/*
 * Runs as an asynchronous command: Execute retains it and asks the server to grant the cards, and
 * the response decides the rest. A failed response or a failed pack display logs the error and
 * ends the command with Fail. Otherwise the command ends with Release after the album lite data is
 * requested. New packs are added to the collections service before the pack queue is built. The
 * queue then holds every unclaimed pack the service has, not only those just granted.
 */
using System;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.Definitions;
using PirateKings.Collections.Signals;
using PirateKings.Web_Service.ServerObjects.Responses;
using strange.extensions.command.impl;

namespace PirateKings.Collections.Commands
{
    /// <summary>
    /// The tutorial's step after its intro popup: the server grants the tutorial cards, their pack
    /// is shown, then the album opens for the tutorial to go on there. Cards granted before (a
    /// tutorial left unfinished) come with no pack, and the album opens straight away.
    /// </summary>
    public class GrantCollectionsTutorialCardsCommand : Command
    {
        [Inject]
        public CKMClient CkmClient { get; set; }
        [Inject]
        public ICollectionsService CollectionsService { get; set; }
        [Inject]
        public IPackAssetsGetter PackAssetsGetter { get; set; }
        [Inject]
        public ShowTutorialPackSignal ShowTutorialPackSignal { get; set; }
        [Inject]
        public GetAlbumsLiteDataSignal GetAlbumsLiteDataSignal { get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive until OnResponse leads to Release or Fail.
            Retain();
            CkmClient.GrantCollectionsTutorialCards(OnResponse);
        }

        private void OnResponse(GrantCollectionsTutorialCardsResponse response)
        {
            if (!response.IsValid)
            {
                OnFailed(new Exception("GrantCollectionsTutorialCards failed: " + (response.IsConnectionFailure ? "no connection" : "error " + response.ErrorCode)));
                return;
            }

            CollectiblesTriggerData triggerData = response.CollectiblesTriggerData;
            // Missing or invalid trigger data means there is no pack to show, so the album opens
            // at once.
            if (triggerData == null || !triggerData.IsValid())
            {
                OpenAlbum();
                return;
            }

            CollectionsService.AddUnclaimedPacks(triggerData.Packs, triggerData.TextData);
            ShowPackSignalData showPackSignalData = new ShowPackSignalData(PackAssetsGetter.GetPacksAssetsQueue(CollectionsService.GetUnclaimedPacks()));
            // The album opens only after the pack display resolves; a rejection goes to OnFailed.
            showPackSignalData.ShowPackFinishedPromise.Done(OpenAlbum, OnFailed);
            ShowTutorialPackSignal.Dispatch(showPackSignalData);
        }

        private void OpenAlbum()
        {
            GetAlbumsLiteDataSignal.Dispatch();
            Release();
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Collections);
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.Collections, "GrantCollectionsTutorialCardsCommand.Exception", exception.Message);
            Fail();
        }
    }
}
