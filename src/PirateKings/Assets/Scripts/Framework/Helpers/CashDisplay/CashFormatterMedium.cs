/*
 * Shortens cash amounts of a million or more to millions with an M suffix. It first truncates them
 * to a fixed number of significant digits. Smaller amounts are printed whole with thousands
 * separators.
 */
using System;

namespace PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay
{
    public class CashFormatterMedium : ICashFormatter
    {
        public string GetText(long number)
        {
            if (number >= 1000000000)
            {
                // This keeps six significant digits by truncating. For example, 1,234,567,890
                // gives a sig of 10,000, becomes 1,234,560,000, and shows as 1,234.56M.
                long sig = (long)Math.Pow(10, (int)Math.Max(0, (Math.Log10(number) - 5)));
                number = number / sig * sig;

                if ((number / 1000000D) % 100 > 0)
                {
                    return (number / 1000000D).ToString("#,0.###") + "M";
                }
                return (number / 1000000D).ToString("#,0.##") + "M";

            }
            if (number >= 1000000)
            {
                // This keeps four significant digits, so 12,345,678 becomes 12,340,000 and shows
                // as 12.34M.
                long sig = (long)Math.Pow(10, (int)Math.Max(0, (Math.Log10(number) - 3)));
                number = number / sig * sig;

                if ((number % 100000) > 0)
                {
                    return (number / 1000000D).ToString("0.###") + "M";
                }
                return (number / 1000000D).ToString("0.##") + "M";
            }

            return number.ToString("#,0");
        }
    }
}
