using System;
using System.Globalization;
using Jalbeno.Framework.Tools;

namespace Jalbeno
{
    /// <summary>
    /// Numbers, and minutes as hours. In the namespace Jalbeno so that every part sees them: their callers name no single namespace.
    /// </summary>
    public static class NumberExtensions
    {
        public static double ToDouble(this int value) => value;

        /// <summary>The amount in words with the cents as a fraction (<see cref="Framework.Converter.Interfaces.NumberToString.ConvertCurrency(double)"/>).</summary>
        public static string ConvertCurrency(this double value) => Framework.Converter.Interfaces.NumberToString.ConvertCurrency(value);

        public static double MinutesToHour(this int minutes) => minutes / 60.0;
        public static double MinutesToHour(this double minutes) => minutes / 60.0;
        public static double MinutesToHour(this long minutes) => minutes / 60.0;
        public static double ToHour(this int minutes) => minutes / 60.0;
        public static double ToHour(this double minutes) => minutes / 60.0;

        /// <summary>As <see cref="ToHourString(int)"/>: minutes as "h:mm".</summary>
        public static string MinutesToHourMinuteString(this int minutes) => minutes.ToHourString();

        /// <summary>Minutes as "h:mm", negative with a leading minus, e.g. -90 gives "-1:30".</summary>
        public static string ToHourString(this int minutes)
        {
            string sign = minutes < 0 ? "-" : string.Empty;
            long abs = Math.Abs((long)minutes);
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}:{2:00}", sign, abs / 60, abs % 60);
        }

        public static string ToHourString(this double minutes) => ((int)Math.Round(minutes, MidpointRounding.AwayFromZero)).ToHourString();

        /// <summary>Minutes rounded in hours with the step of <paramref name="round"/>, returned as minutes (Full: 90 gives 120).</summary>
        public static int RoundMinutesInFullHours(this int minutes, Round round) =>
            (int)Math.Round(Rounding.RoundValue(minutes / 60.0, round == Round.None ? Round.Full : round) * 60, MidpointRounding.AwayFromZero);
    }
}
