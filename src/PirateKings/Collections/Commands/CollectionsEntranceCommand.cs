/*
 * Decides what opening collections leads to. A player who has not finished the collections
 * tutorial, while the current album still has time left, gets the tutorial; anyone else starts the
 * album data load with the stored trigger type.
 */
using PirateKings.Framework.DataTypes.Collections;
using PirateKings.Collections.Signals;
using strange.extensions.command.impl;

namespace PirateKings.Collections.Commands
{
    public class CollectionsEntranceCommand : Command
    {
        [Inject]
        public GetAlbumsLiteDataSignal GetAlbumsLiteDataSignal { get; set; }
        [Inject]
        public LaunchCollectionsTutorialSignal LaunchCollectionsTutorialSignal { get; set; }

        OpenAlbumTriggerType _triggerType;

        public CollectionsEntranceCommand(OpenAlbumTriggerType triggerType)
        {
            _triggerType = triggerType;
        }

        public override void Execute()
        {
            bool isCollectionsTutorialCompleted = LoginResponseContainer.IsCollectionsTutorialCompleted;
            long currentAlbumRemainingTimeInSec = LoginResponseContainer.CollectionsCurrentAlbumRemainingTimeInSec;
            
            // For example, an unfinished tutorial with 0 seconds remaining skips the tutorial and
            // loads the albums instead.
            if (!isCollectionsTutorialCompleted && currentAlbumRemainingTimeInSec > 0)
            {
                LaunchCollectionsTutorialSignal.Dispatch();
                AnalyticsManager.SendCollectionsOnboardingStartEvent(_triggerType.ToString());
            }
            else
            {
                // The trigger is set on the shared signal instance before Dispatch so its
                // listeners can read it.
                GetAlbumsLiteDataSignal.OpenAlbumTrigger = _triggerType;
                GetAlbumsLiteDataSignal.Dispatch();
            }
        }
    }
}
