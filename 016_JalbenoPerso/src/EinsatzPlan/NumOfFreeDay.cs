/*
 * Turns an offset of free days into a "week.day" label counted from a calendar week. The offset is
 * split, by the number of free days per week, into whole weeks and a remaining day position.
 * GetKwFromOffset then moves the week across year boundaries. The date overload only converts a
 * date to its week and week-based year before delegating.
 */
using System;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// to show the number of free day for continouse shifts
    /// </summary>
    public static class NumOfFreeDay
    {
        /// <summary>
        /// since current kw/year determine the calculated values from the given string
        /// </summary>
        public static string GetFreeDayNum(DateTime date, double offset, double freeDaysPerWeek)
        {
            return GetFreeDayNum(date.GetKWfromDate(), date.GetYearFromDateByKW(), offset, freeDaysPerWeek);
        }

        public static string GetFreeDayNum(int kw, int year, double offset, double freeDaysPerWeek)
        {
            if (freeDaysPerWeek < 0 || freeDaysPerWeek > 7)
            {
                throw new ArgumentOutOfRangeException("freeDaysPerWeek", "must be between 1 and 7");
            }

            // Zero and seven free days give an empty label.
            if (freeDaysPerWeek == 0 || freeDaysPerWeek == 7)
            {
                return string.Empty;
            }

            // Both truncation and C#'s remainder follow the sign of offset: offset -3 with 2 free
            // days gives offsetKw -1 and remainder -1.
            int offsetKw = (int)(offset / freeDaysPerWeek);
            double offsetFreeDays = offset % freeDaysPerWeek;
            double freeDaysPerWeekComplete = freeDaysPerWeek - 1;
            // A remainder below -0.5 borrows a week. In the example above, offsetKw becomes -2 and
            // the day becomes 1 + 1 - 1 = 1, so week 10 yields "8.2".
            if (offsetFreeDays < -0.5)
            {
                offsetKw--;
                if (freeDaysPerWeekComplete + offsetFreeDays == -0.5)
                {
                    offsetFreeDays = 0.5;
                }
                else
                {
                    offsetFreeDays = freeDaysPerWeekComplete + 1 + offsetFreeDays;
                }
            }
            else if (offsetFreeDays > freeDaysPerWeekComplete)
            {
                offsetKw++;
                offsetFreeDays -= freeDaysPerWeekComplete;
                if (offsetFreeDays == 0.5)
                {
                    offsetFreeDays = -0.5;
                }
            }
            var calculatedKw = GetKwFromOffset(kw, year, offsetKw);
            // The day part is 1-based, and the double is formatted with the current culture.
            return calculatedKw + "." + (1 + offsetFreeDays);
        }

        /// <summary>
        /// 0.5 to -0.5 is possible
        /// 0 result in kw
        /// 0.5 result in kw-1.7
        /// 13.8 result in kw+2.5
        /// 8.1 result in kw+2.1
        /// |23.5| = x.y
        /// x = int(23.5)
        /// y = (23.5 % 1)
        /// verify: 23.5 = x+y
        /// </summary>
        public static double GetKwFromOffset(int kw, int year, double kwsOffset)
        {
            // Only the week number is returned; the year a wrapped result falls in is lost.
            if (kw < 1 || kw > 54)
            {
                throw new ArgumentOutOfRangeException("kw", "must be between 1 and 53");
            }

            if (year <= 1900 || year >= 3000)
            {
                throw new ArgumentOutOfRangeException("year", "must be between 1900 and 3000");
            }

            if (kwsOffset == 0)
            {
                return kw;
            }
            else
            {
                // Fractional offsets are truncated toward zero.
                int checkNum = (int)(kw + kwsOffset);
                if (checkNum < 1)
                {
                    // Before week 1, the search restarts from the previous year's last week, with
                    // the negative target as offset. With a 53-week previous year, week 1 with
                    // offset -2 gives -1, then 53 - 1 = 52. Recursion covers spans of several
                    // years.
                    return GetKwFromOffset(ts_DateTime.GetKWCount(year - 1), year - 1, checkNum);
                }
                else
                {
                    var maxKw = ts_DateTime.GetKWCount(year);
                    if (checkNum > maxKw)
                    {
                        // Past the last week, the search restarts at week 1 of the next year. In a
                        // 52-week year, week 52 + 3 gives 55, then 55 - 52 - 1 = 2 and week 3.
                        var offsetNum = checkNum - maxKw - 1;
                        return GetKwFromOffset(1, year + 1, offsetNum);
                    }
                    else
                    {
                        return checkNum;
                    }
                }
            }
        }
    }
}
