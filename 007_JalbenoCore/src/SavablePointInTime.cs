using System;
using System.Globalization;

namespace Jalbeno.Core
{
    /// <summary>
    /// A point in time saved as text: either a fixed day ("2024-03-07") or a number of days, weeks
    /// or months before the moment it is resolved ("-7d", "-2w", "-1m"; "0d" is today). It always
    /// resolves to the start of a day; empty or unreadable text resolves to today.
    /// </summary>
    public class SavablePointInTime
    {
        public enum Unit
        {
            Days,
            Weeks,
            Months
        }

        public SavablePointInTime(DateTime fixedDate)
        {
            FixedDate = fixedDate.Date;
        }

        public SavablePointInTime(int offset, Unit offsetUnit)
        {
            Offset = offset;
            OffsetUnit = offsetUnit;
        }

        public DateTime? FixedDate { get; }

        public int Offset { get; }

        public Unit OffsetUnit { get; }

        public static SavablePointInTime GetPointInTime(string text)
        {
            text = text?.Trim() ?? string.Empty;
            if (DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return new SavablePointInTime(date);

            if (text.Length >= 2 && int.TryParse(text[..^1], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var offset))
            {
                switch (char.ToLowerInvariant(text[^1]))
                {
                    case 'd': return new SavablePointInTime(offset, Unit.Days);
                    case 'w': return new SavablePointInTime(offset, Unit.Weeks);
                    case 'm': return new SavablePointInTime(offset, Unit.Months);
                }
            }

            return new SavablePointInTime(0, Unit.Days);
        }

        /// <summary>The start of the day this point in time names, seen from <paramref name="now"/>.</summary>
        public DateTime CalculateTargetDate(DateTime now)
        {
            if (FixedDate.HasValue)
                return FixedDate.Value;

            return OffsetUnit switch
            {
                Unit.Weeks => now.Date.AddDays(7 * Offset),
                Unit.Months => now.Date.AddMonths(Offset),
                _ => now.Date.AddDays(Offset)
            };
        }

        /// <summary>The text the point in time is saved as.</summary>
        public override string ToString()
            => FixedDate.HasValue
                ? FixedDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                : Offset.ToString(CultureInfo.InvariantCulture) + (OffsetUnit switch { Unit.Weeks => "w", Unit.Months => "m", _ => "d" });
    }
}
