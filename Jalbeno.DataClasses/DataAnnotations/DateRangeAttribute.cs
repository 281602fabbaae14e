/*
 * Checks that a date lies between two bounds, both included, which are parsed once from text in an
 * exact format. Any value that is not a DateTime passes only when it is null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Jalbeno.DataClasses.DataAnnotations
{
    /// <summary>
    /// A date between two bounds given as text in <c>format</c> (both bounds included).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class DateRangeAttribute : ValidationAttribute
    {
        public DateTime Minimum { get; }
        public DateTime Maximum { get; }

        public DateRangeAttribute(string minimum, string maximum, string format)
        {
            // ParseExact throws when the text does not match the format, so a bad bound fails as
            // soon as the attribute is built.
            Minimum = DateTime.ParseExact(minimum, format, CultureInfo.InvariantCulture);
            Maximum = DateTime.ParseExact(maximum, format, CultureInfo.InvariantCulture);
        }

        public override bool IsValid(object value)
        {
            // Null counts as valid, leaving missing values to other rules, while a non-null value
            // of another type, such as a string, fails.
            if (value is not DateTime date) return value == null;
            return date >= Minimum && date <= Maximum;
        }

        public override string FormatErrorMessage(string name) =>
            string.Format(CultureInfo.CurrentCulture, ErrorMessageString ?? "{0}: {1:d} - {2:d}", name, Minimum, Maximum);
    }
}
