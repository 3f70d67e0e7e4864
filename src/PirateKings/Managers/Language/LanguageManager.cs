using System;
using Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Game.Events;
using UnityEngine;

namespace PirateKings.Managers.Language
{
    /// <summary>
    /// The game's language. Until the server turns the language feature on, the game speaks the
    /// device's language and has no localized server data.
    /// </summary>
    public class LanguageManager : ILanguageManager
    {
        [Inject] public CKMClient CkmClient { get; set; }
        [Inject] public IPirateKingsGameplayEventBus GameplayEventBus { get; set; }

        public bool IsLanguageFeatureOn { get; private set; }
        public ChestClientData WoodenChestData { get; private set; }
        public ShareGameLocalizedData ShareGameLocalizedData { get; private set; }

        public string CurrentLanguageName
        {
            get { return Application.systemLanguage.ToString(); }
        }

        public string CurrentLanguageCode
        {
            get { return Application.systemLanguage == SystemLanguage.English ? "en" : string.Empty; }
        }

        /// <summary>
        /// Only the device's language is available, so the next language is that one again. The
        /// server is told, its localized data replaces what was held, and the answer, failed or
        /// not, goes out as ServerLanguageSet.
        /// </summary>
        public void SetNextLanguage()
        {
            Debugger.Log("LanguageManager: setting " + CurrentLanguageName + " on the server", Debugger.LogLevelType.Log, LogEntryCategory.Localization);
            CkmClient.SetLanguage(CurrentLanguageCode, response =>
            {
                if (response.IsValid)
                {
                    WoodenChestData = response.WoodenChest;
                }
                GameplayEventBus.ReportServerLanguageSet(response);
            });
        }

        public void SetDeviceLanguageByFeatureFlag(bool isFeatureOn, bool isFirstTime)
        {
            IsLanguageFeatureOn = isFeatureOn;
        }

        public void GetLanguage(Action<GetLanguageResponse> callback)
        {
            CkmClient.GetLanguage(callback);
        }
    }
}
