using System;
using MideRel.Extensions;

namespace Assets.Scripts.Web_Service
{
    /// <summary>
    /// The cash the miners of the player's completed islands dig. Its rate changes with the
    /// miners-speed powerup; whoever shows the rate redraws it on CashRateUpdated.
    /// </summary>
    public static class CompletedIslandsDataManager
    {
        public static event Action CashRateUpdated;

        public static void UpdateCashRate()
        {
            CashRateUpdated.SafeInvoke();
        }
    }
}
