/*
 * String helpers: a null-tolerant ToString, UTF-8 Base64 encoding and decoding, and parsing a hex
 * colour string into an opaque Unity Color.
 */
using System;
using System.Text;
using UnityEngine;

namespace MideRel.Extensions
{
    public static class StringExtentions
    {
        public static string ToStringNullOk(this object obj)
        {
            // Gives the literal text "null" rather than an empty string for a null object.
            return obj == null ? "null" : obj.ToString();
        }
        
        public static string EncodeTo64(this string _this)
        {
            byte[] toEncodeAsBytes
                = System.Text.Encoding.UTF8.GetBytes(_this);
            return System.Convert.ToBase64String(toEncodeAsBytes);
        }

        public static string DecodeFrom64(this string _this)
        {
            byte[] encodedDataAsBytes
                = System.Convert.FromBase64String(_this);
            // Only valid Base64 reaches this step. FromBase64String throws FormatException on
            // malformed input, and that exception is not caught here.
            return System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
        }
        
        public static Color? ToRgbColor(this string _this)
        {
            try
            {
                // The first character is skipped without being checked, and characters 1 to 6 are
                // read as hex pairs, so "#FF8000" gives 255, 128 and 0. Any characters after the
                // seventh are ignored.
                byte red = byte.Parse(_this.Substring(1,2), System.Globalization.NumberStyles.HexNumber);
                byte green = byte.Parse(_this.Substring(3,2), System.Globalization.NumberStyles.HexNumber);
                byte blue = byte.Parse(_this.Substring(5,2), System.Globalization.NumberStyles.HexNumber);
                // Alpha is fixed at 255, so the colour is always fully opaque. The Color32 value
                // is converted to a Color with components from 0 to 1.
                return new Color32(red, green, blue, 255);
            }
            catch (Exception)
            {
                // Catches a null input, a string shorter than seven characters and a non-hex pair,
                // and returns null for each of them.
                return null;
            }
        }
    }
}
