using System;
using Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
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

        public void SetNextLanguage()
        {
            Debugger.Log("LanguageManager: only " + CurrentLanguageName + " is available", Debugger.LogLevelType.Log, LogEntryCategory.Localization);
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
