using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.Services;
using PirateKings.Game.Missions;
using PirateKings.Utils;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Missions
{
    /// <summary>
    /// Shows the mission's intro popup with the pictures of the mission's bundle: on the card's
    /// first opening, and whenever the card's info button asks for it. The opening waits on
    /// OnCompletedPromise, which resolves when the popup closes, at once when the card was opened
    /// before, and when the pictures cannot be loaded.
    /// </summary>
    public class ShowMissionIntroCommand : Command
    {
        [Inject]
        public IPopupManager PopupManager { get; set; }

        [Inject]
        public IMissionBundleLoader MissionBundleLoader { get; set; }

        [Inject]
        public MissionCardData MissionCardData { get; set; }

        [Inject]
        public ActiveMissionData ActiveMissionData { get; set; }

        private readonly ShowMissionIntroSignalData _signalData;

        public ShowMissionIntroCommand(ShowMissionIntroSignalData signalData)
        {
            _signalData = signalData;
        }

        public override void Execute()
        {
            var isCardOpening = _signalData.OnCompletedPromise != null;
            if (isCardOpening && MissionCardData.GetMissionCardOpenedLocalState())
            {
                Complete();
                return;
            }

            Retain();
            MissionBundleLoader.LoadMissionAssets(ActiveMissionData.AssetBundleId, ActiveMissionData.AssetBundleVersion, _signalData.ForceRetryLoadAssetBundle)
                .Catch(OnLoadFailed)
                .Done(ShowPopup);
        }

        private void ShowPopup(MissionVisualData visualData)
        {
            var popupData = new MissionIntroPopupData(visualData.IntroPopupBackground, visualData.IntroPopupButton, Complete);
            PopupManager.ShowPopup(PopupNamesType.MissionIntro, popupData);
        }

        private void OnLoadFailed(Exception exception)
        {
            Debugger.Log("Mission intro not shown: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            Complete();
        }

        private void Complete()
        {
            if (_signalData.OnCompletedPromise != null)
            {
                _signalData.OnCompletedPromise.SafeResolve();
            }

            Release();
        }
    }
}
