/*
 * Gives the current language's name and code, moves to the next language, sets the device language
 * according to a feature flag, and fetches language data through a callback.
 */
using Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects;
using PirateKings.Framework.DataTypes;
using System;

namespace PirateKings.Managers.Language
{
    public interface ILanguageManager
    {
        bool IsLanguageFeatureOn { get; }
        string CurrentLanguageName { get;}
        string CurrentLanguageCode { get;}
        ChestClientData WoodenChestData { get;}
        void SetNextLanguage();
        void SetDeviceLanguageByFeatureFlag(bool isFeatureOn, bool isFirstTime);
        ShareGameLocalizedData ShareGameLocalizedData { get; }
        void GetLanguage(Action<GetLanguageResponse> callback);
    }
}
