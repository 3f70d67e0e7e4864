/*
 * Truncates amounts to four significant digits, then adds a B, M or K suffix by size with up to
 * three decimals. Amounts below 10,000 are printed whole with separators.
 */
using System;

namespace PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay
{
    public class CashFormatterShort : ICashFormatter
    {
        public string GetText(long number)
        {
            // For 12,345 the sig is 10, giving 12,340 and the text 12.34K. For 0, Log10 is
            // negative infinity, so sig stays 1.
            long sig = (long)Math.Pow(10, (int)Math.Max(0, (Math.Log10(number) - 3)));
            number = number / sig * sig;

            if (number >= 1000000000)
            {
                return (number / 1000000000D).ToString("0.###") + "B";
            }
            if (number >= 1000000)
            {
                return (number / 1000000D).ToString("0.###") + "M";
            }
            if (number >= 10000)
            {
                return (number / 1000D).ToString("0.###") + "K";
            }

            return number.ToString("#,0");
        }
    }
}
