using UnityEngine;

namespace PirateKings.Assets.Scripts.Utils.UIUtils.IphoneX
{
    /// <summary>
    /// Tells whether the game runs on an iPhone X, whose notch the iPhone X handlers lay out around.
    /// </summary>
    public static class DeviceUtil
    {
        public static bool IsPhoneX
        {
            get
            {
                return Application.platform == RuntimePlatform.IPhonePlayer
                    && (SystemInfo.deviceModel == "iPhone10,3" || SystemInfo.deviceModel == "iPhone10,6");
            }
        }
    }
}
