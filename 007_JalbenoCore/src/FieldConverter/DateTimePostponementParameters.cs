/*
 * Shifts a date by signed offsets read from field converter parameters named AddSeconds through
 * AddYears. ExtractFromFieldParameters builds the offsets and ApplyToDateTime applies them to a
 * date. Any missing offset defaults to zero, and null parameters give all zeros, which leaves the
 * date unchanged.
 */
using System;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Aspose.Word;

namespace Jalbeno.Core.FieldConverter {
    public class DateTimePostponementParameters {
        public int Minutes { get; set; }

        public int Hours { get; set; }

        public int Seconds { get; set; }

        public int Days { get; set; }

        public int Months { get; set; }

        public int Years { get; set; }

        /// <summary>
        /// Applies offsets from the smallest unit to the largest and skips zeros. The order matters
        /// at month ends because AddMonths clamps to the month's last day. For example, 30 Jan with
        /// Days 1 and Months 1 gives 31 Jan, then 28 Feb in a non-leap year, while applying the
        /// months first would give 28 Feb, then 1 Mar.
        /// </summary>
        public DateTime ApplyToDateTime(DateTime date) {
            if (Seconds != 0) date = date.AddSeconds(Seconds);
            if (Minutes != 0) date = date.AddMinutes(Minutes);
            if (Hours != 0) date = date.AddHours(Hours);
            if (Days != 0) date = date.AddDays(Days);
            if (Months != 0) date = date.AddMonths(Months);
            if (Years!=0) date = date.AddYears(Years);


            return date;
        } // public DateTime ApplyToDateTime()

        [NotNull]
        public static DateTimePostponementParameters ExtractFromFieldParameters([CanBeNull] FieldConverterParameters fieldParameters) {
            var returnValue = new DateTimePostponementParameters();
            // With no parameters every offset stays zero.
            if (fieldParameters == null) return returnValue;
            returnValue.Seconds = fieldParameters.GetIntParameterValue("AddSeconds", 0);
            returnValue.Minutes = fieldParameters.GetIntParameterValue("AddMinutes", 0);
            returnValue.Hours = fieldParameters.GetIntParameterValue("AddHours", 0);
            returnValue.Days = fieldParameters.GetIntParameterValue("AddDays", 0);
            returnValue.Months = fieldParameters.GetIntParameterValue("AddMonths", 0);
            returnValue.Years = fieldParameters.GetIntParameterValue("AddYears", 0);
            return returnValue;
        } // public DayTimePostponementParameters ExtracFromFieldParameters
    } // public class DateTimePostponementParameters
} // namespace
