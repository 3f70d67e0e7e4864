using UnityEngine;

namespace MideRel.FacebookConnector.Utils
{
    /// <summary>
    /// The Facebook application settings asset that the boot scene hands to the bootstrapper.
    /// </summary>
    public class JellyFacebookSettings : ScriptableObject, IJellyFacebookSettings
    {
        [SerializeField] private string _appId = null;

        public string AppId
        {
            get { return _appId; }
        }
    }
}
