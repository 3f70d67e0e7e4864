using System;

namespace PirateKings.Framework.Helpers.NumberFormatting
{
    /// <summary>
    /// Helper class for formatting numbers in human readable way.
    /// Has the functionality of clipping number to first several digits, adding units and commas (e.g. 123,000,000 --> 123M)
    /// </summary>
    public static class NumberFormatter
    {
        /// <summary>
        /// Gets a number and formats it in human way
        /// </summary>
        /// <param name="number">number to format</param>
        /// <param name="isSuffix">if true, numbers formated with B/M/K suffixes instead of commas</param>
        /// <param name="suffixDigitsMin">number of digits to start working with suffixes (e.g. for 10 - from 10,000 and above Could be K/M/B) </param>
        /// <param name="isWithCommas">if true - uses commas to work with thousands</param>
        /// <param name="trimDigitsAfter">number of digits to leave and trim the rest (i.e. for 10, 17853998 would become 17853998/XXX, where XXX is what's left). 
        ///  If trimDigitsAfter is smaller than 0 - no trimming is done</param>
        public static string GetText(long number, bool isSuffix, int suffixDigitsMin, bool isWithCommas, int trimDigitsAfter = 10, int MantissaDigits = 0)
        {
            // Suffix stays empty and remaining stays 0 unless suffix scaling runs, so the decimal
            // part is only ever added to K/M/B values.
            string suffix = string.Empty;
            long remaining = 0;

            // Process suffices
            if (isSuffix == true && GetNumberOfDigits(number) > suffixDigitsMin)
            {
                // Example: 1,234,567 becomes 1 with suffix "M" and remaining 234,567.
                number = GetNumberInSuffixPresentation(number, out suffix, out remaining);
            }

            // Trim digits - notice, that doesn't remove remains and doesn't continue to use them when present a number
            if (trimDigitsAfter >= 0 && trimDigitsAfter < GetNumberOfDigits(number))
            {
                // Trimming runs after suffix scaling, so it counts digits of the scaled value; the
                // remainder is kept and still printed as decimals.
                number = ReturnNLeftDigits(number, trimDigitsAfter);
            }
            
            // Build string
            string text = isWithCommas ? number.ToString("#,0") : number.ToString();
            // The remainder is zero-padded to the suffix's width so leading zeros survive:
            // 1,050,000 gives remaining 50000, padded "050000", and with 2 mantissa digits prints
            // "1.05M".
            if (MantissaDigits > 0 && remaining > 0)
            {
                string remainingText = remaining.ToString().PadLeft(suffix == "B" ? 9 : suffix == "M" ? 6 : 3, '0');
                text += "." + remainingText.Substring(0, Math.Min(MantissaDigits, remainingText.Length));
            }
            return text + suffix;
        }

        /// <summary>
        /// Returns number of digits in number
        /// </summary>
        /// <param name="number">number to count digits in</param>
        static int GetNumberOfDigits(long number)
        {
            // Log10 of 0 is negative infinity and of a negative number is NaN, so the result for
            // zero or negatives is not a digit count.
            return (int)Math.Floor(Math.Log10(number) + 1);
        }

        /// <summary>
        /// Scales number to suffix notation and returns modified number and a suffix
        /// </summary>
        /// <param name="number">original number</param>
        /// <param name="suffix">suffix to get</param>
        /// <returns>modified number</returns>
        static long GetNumberInSuffixPresentation(long number, out string suffix, out long remaining)
        {
            suffix = string.Empty;
            int divder = 1;
            if (number >= 1000000000)
            {
                divder = 1000000000;
                suffix = "B";
            }

            else if (number >= 1000000)
            {
                divder = 1000000;
                suffix = "M";
            }

            else if (number >= 1000)
            {
                divder = 1000;
                suffix = "K";
            }
            // With no suffix the divider stays 1, so remaining is 0 and the number comes back
            // unchanged.
            remaining = number % divder;
            return number / divder;
        }

        /// <summary>
        /// Trims number by extracting only first n digits and furthermore setting remaining digits to zero.
        /// In case number when no trimming is needed if N is larger
        /// </summary>
        /// <param name="number">number to trim</param>
        /// <param name="N">number of digits to leave</param>
        static long ReturnNLeftDigits(long number, int N)
        {
            // The sign is dropped, so a negative input comes back positive.
            number = Math.Abs(number); // Ignore negative numbers
            if (number == 0)
            {
                return number;
            }

            long numberOfDigits = GetNumberOfDigits(number);
            if (numberOfDigits >= N)
            {
                // Division is done in double, so very large longs may lose precision. Example:
                // 17853998 with N = 3 gives 17853998 / 10^5 = 178.
                return (long)Math.Truncate((number / Math.Pow(10, numberOfDigits - N)));
            }
            else
            {
                return number;
            }
        }
    }
}
