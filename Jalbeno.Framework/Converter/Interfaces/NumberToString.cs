/*
 * Spells whole numbers in German words by splitting them into billions, millions and a rest below
 * one million, with each group below a thousand spelled by BelowThousand. ConvertCurrency adds the
 * cents as a two-digit fraction.
 */
using System;
using System.Globalization;
using System.Text;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>Writes numbers in German words, e.g. for amounts "in Worten" on payment orders.</summary>
    public static class NumberToString
    {
        /// <summary>
        /// Indexed by value, with words for 1 to 19; index 0 is empty so that a zero digit adds
        /// nothing.
        /// </summary>
        private static readonly string[] Units =
        {
            "", "eins", "zwei", "drei", "vier", "fünf", "sechs", "sieben", "acht", "neun", "zehn",
            "elf", "zwölf", "dreizehn", "vierzehn", "fünfzehn", "sechzehn", "siebzehn", "achtzehn", "neunzehn"
        };

        /// <summary>
        /// Indexed by the tens digit; indices 0 and 1 are empty because values below 20 come from
        /// Units.
        /// </summary>
        private static readonly string[] Tens = { "", "", "zwanzig", "dreißig", "vierzig", "fünfzig", "sechzig", "siebzig", "achtzig", "neunzig" };

        /// <summary>E.g. 1234 gives "eintausendzweihundertvierunddreißig", 2000000 "zwei Millionen".</summary>
        public static string Convert(long value)
        {
            if (value == 0) return "null";
            // Negative values are spelled as their absolute value with "minus " in front.
            if (value < 0) return "minus " + Convert(-value);
            var result = new StringBuilder();
            // Billions can exceed 999 and are spelled by a recursive Convert call; 2000000 gives
            // millions 2 and rest 0, so "zwei Millionen".
            var billions = value / 1_000_000_000;
            var millions = value / 1_000_000 % 1000;
            var rest = value % 1_000_000;
            if (billions > 0) result.Append(billions == 1 ? "eine Milliarde " : Convert(billions) + " Milliarden ");
            if (millions > 0) result.Append(millions == 1 ? "eine Million " : BelowThousand((int)millions, false) + " Millionen ");
            // Thousands are joined without a space and use "ein" for one: 1234 gives "ein" +
            // "tausend", then "zweihundertvierunddreißig".
            if (rest >= 1000) result.Append(BelowThousand((int)(rest / 1000), false)).Append("tausend");
            // Only the final group passes last = true, so a trailing one reads "eins": 101 gives
            // "einhunderteins".
            result.Append(BelowThousand((int)(rest % 1000), true));
            return result.ToString().Trim();
        }

        /// <summary>The whole amount in words and the cents as a fraction, e.g. 1234.5 gives "eintausendzweihundertvierunddreißig 50/100".</summary>
        public static string ConvertCurrency(decimal value)
        {
            // Rounds the absolute amount to cents, with halves going away from zero, and restores
            // the sign as a "minus " prefix; 1234.5 gives whole 1234 and cents 50.
            var rounded = Math.Round(Math.Abs(value), 2, MidpointRounding.AwayFromZero);
            var whole = (long)Math.Truncate(rounded);
            var cents = (int)((rounded - whole) * 100);
            return (value < 0 ? "minus " : string.Empty) + Convert(whole) + " " + cents.ToString("00", CultureInfo.InvariantCulture) + "/100";
        }

        public static string ConvertCurrency(double value) => ConvertCurrency((decimal)value);

        /// <summary>
        /// Spells 0 to 999, and zero gives an empty string; last picks "eins" over "ein" when a
        /// lone one ends the number.
        /// </summary>
        private static string BelowThousand(int value, bool last)
        {
            var result = new StringBuilder();
            if (value >= 100)
            {
                // A hundreds digit of 1 becomes "ein", not "eins".
                result.Append(value / 100 == 1 ? "ein" : Units[value / 100]).Append("hundert");
                value %= 100;
            }

            if (value >= 20)
            {
                var unit = value % 10;
                // German puts the unit before the tens, joined by "und": 21 gives "einundzwanzig".
                if (unit > 0) result.Append(unit == 1 ? "ein" : Units[unit]).Append("und");
                result.Append(Tens[value / 10]);
            }
            else if (value > 0)
            {
                result.Append(value == 1 && !last ? "ein" : Units[value]);
            }

            return result.ToString();
        }
    }
}
