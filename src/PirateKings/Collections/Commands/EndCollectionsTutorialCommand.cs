/*
 * Marks the collections tutorial as ended through the collections service, as a retained command.
 * On success it dispatches the tutorial-ended signal, sends the onboarding end analytics event and
 * releases. On failure it logs to the debug log and Crashlytics and fails.
 */
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.Signals;
using PirateKings.Framework.Helpers;
using PirateKings.Framework.Services;
using RSG;
using strange.extensions.command.impl;
using System;
using UnityEngine;

namespace PirateKings.Collections.Commands
{
    public class EndCollectionsTutorialCommand : Command
    {
        [Inject]
        public IPirateKingsConfigurationManager GameConfig { get; private set; }
        [Inject]
        public ICollectionsService CollectionsService { get; set; }
        [Inject]
        public CollectionsTutorialHasEndedSignal CollectionsTutorialHasEndedSignal { get; set; }

        public EndCollectionsTutorialCommand()
        {
        }

        public override void Execute()
        {
            Retain();

            // In a development configuration that disallows album completion, the service is not
            // called and the command releases without dispatching the ended signal or sending the
            // analytics event.
            if(GameConfig.IsDevelopment && !GameConfig.AllowAlbumCompletion)
            {
                Debug.Log("Collections> Tutorial completion disabled");
                Release();
                return;
            }

            EndCollectionsTutorial()
                .Catch(OnFailed)
                .Done(OnSuccess);
        }

        IPromise EndCollectionsTutorial()
        {
            return CollectionsService.EndCollectionsTutorial();
        }

        private void OnSuccess()
        {
            // The signal is dispatched before Release, so its listeners run while the command is
            // still retained.
            CollectionsTutorialHasEndedSignal.Dispatch();
            AnalyticsManager.SendCollectionsOnboardingEndEvent();
            Release();
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error ,LogEntryCategory.Collections);
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.Collections, "EndCollectionsTutorialCommand.Exception", exception.Message);
            Fail();
        }
    }
}
