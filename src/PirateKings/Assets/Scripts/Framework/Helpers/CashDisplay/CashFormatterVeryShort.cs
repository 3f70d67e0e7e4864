/*
 * Works like the short formatter but keeps five significant digits and shows at most one decimal.
 * The format step can therefore round the value again after it is truncated.
 */
using System;

namespace PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay
{
    public class CashFormatterVeryShort : ICashFormatter
    {
        public string GetText(long number)
        {
            long sig = (long)Math.Pow(10, (int)Math.Max(0, (Math.Log10(number) - 4)));
            // 1,234,567 gets a sig of 100 and becomes 1,234,500, and 1.2345 then formats as 1.2M.
            number = number / sig * sig;

            if (number >= 1000000000)
            {
                return (number / 1000000000D).ToString("0.#") + "B";
            }
            if (number >= 1000000)
            {
                return (number / 1000000D).ToString("0.#") + "M";
            }
            if (number >= 10000)
            {
                return (number / 1000D).ToString("0.#") + "K";
            }

            return number.ToString("#,0");
        }
    }
}
