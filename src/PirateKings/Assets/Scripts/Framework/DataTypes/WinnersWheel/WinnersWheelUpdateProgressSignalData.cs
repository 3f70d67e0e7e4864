using PirateKings.Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
    /// <summary>
    /// The winners wheel bar's tokens after a spin, how lively the particles are for what it
    /// earned, and whether it completed the bar.
    /// </summary>
    public class WinnersWheelUpdateProgressSignalData
    {
        public int CurrentTokensAmount { get; private set; }
        public WinnersWheelParticlesAmountType ParticlesAmountType { get; private set; }
        public bool IsBarCompleted { get; private set; }

        /// <summary>
        /// Up to a tenth of the bar is a low amount, up to a third medium, more is high.
        /// </summary>
        public static WinnersWheelUpdateProgressSignalData CreateFromServerData(WinnersWheelSpinResultData spinResult)
        {
            float share = spinResult.TotalTokensAmount <= 0 ? 1f : (float)spinResult.EarnedTokens / spinResult.TotalTokensAmount;
            return new WinnersWheelUpdateProgressSignalData
            {
                CurrentTokensAmount = spinResult.CurrentTokensAmount,
                ParticlesAmountType = share <= 0.1f ? WinnersWheelParticlesAmountType.Low
                    : share <= 1f / 3f ? WinnersWheelParticlesAmountType.Medium : WinnersWheelParticlesAmountType.High,
                IsBarCompleted = spinResult.IsBarCompleted
            };
        }
    }
}
