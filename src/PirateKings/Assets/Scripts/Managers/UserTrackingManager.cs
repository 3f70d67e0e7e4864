namespace PirateKings.Assets.Scripts.Managers
{
    /// <summary>
    /// Install attribution: reports the app launch to the attribution SDK.
    /// </summary>
    public class UserTrackingManager
    {
        public bool IsInitialized { get; private set; }

        public void Initialize()
        {
            if (IsInitialized)
            {
                return;
            }

            IsInitialized = true;
            AppsFlyer.trackAppLaunch();
        }
    }
}
