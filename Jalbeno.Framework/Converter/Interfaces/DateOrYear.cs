using System;
using System.Globalization;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>A date that is known exactly, only by its year, or not at all.</summary>
    public class DateOrYear
    {
        public DateOrYear()
        {
        }

        public DateOrYear(DateTime date)
        {
            Date = date.Date;
            Year = date.Year;
            IsDate = true;
        }

        public DateOrYear(int year)
        {
            Year = year;
            IsYear = true;
        }

        /// <summary>The date; only meaningful when <see cref="IsDate"/>.</summary>
        public DateTime Date { get; }

        public int Year { get; }

        public bool IsDate { get; }

        /// <summary>Only the year is known.</summary>
        public bool IsYear { get; }

        public override string ToString()
        {
            if (IsDate) return Date.ToString("d", CultureInfo.CurrentCulture);
            return IsYear ? Year.ToString(CultureInfo.InvariantCulture) : string.Empty;
        }
    }
}
