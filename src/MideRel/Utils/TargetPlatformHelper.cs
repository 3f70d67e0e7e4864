/*
 * Maps the runtime platform to a store target. Android and iPhone players get their own value, and
 * everything else, the Editor included, gets Other.
 */
using UnityEngine;

namespace MideRel.Utils
{
    /// <summary>
    /// The store platform the running player was built for.
    /// </summary>
    public static class TargetPlatformHelper
    {
        public static TargetPlatformType CurrentDeploymentPlatform
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return TargetPlatformType.Android;
                    case RuntimePlatform.IPhonePlayer:
                        return TargetPlatformType.iOS;
                    default:
                        return TargetPlatformType.Other;
                }
            }
        }
    }
}
