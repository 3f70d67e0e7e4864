using PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay;

namespace PirateKings.Assets.Scripts.Framework.Helpers
{
    /// <summary>
    /// Cash amounts as text through the cash formatters: with a decimal point for millions
    /// ("1.234M", below a million "999,999"), or shortened to K/M/B ("12.34K").
    /// </summary>
    public static class CashAmountFormatHelper
    {
        private static readonly ICashFormatter _withPeriodFormatter = new CashFormatterMedium();
        private static readonly ICashFormatter _kmFormatter = new CashFormatterShort();

        public static string GetStringForAmountWithPeriod(long amount)
        {
            return _withPeriodFormatter.GetText(amount);
        }

        public static string GetStringForAmountKM(long amount)
        {
            return _kmFormatter.GetText(amount);
        }
    }
}
