using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Free-day changes between the debit (planned) and the actual duty roster.</summary>
    public static class DebitActualTimeAccountTools
    {
        /// <summary>The change booked for a day: the minutes worked on it, as a minus entry.</summary>
        public static int GetDebitActualChangeValue(int workingMinutes, DebitActualTimeAccountSettings settings) => -workingMinutes;

        /// <summary>
        /// Whether the day at index (the date) must count as a free day so that its week (Monday to Sunday) keeps
        /// the minimum of free days: true when the other days of the week hold fewer free days (days without
        /// working time; days outside the list do not count) than settings.MinCountFreeDaysPerWeek.
        /// </summary>
        public static bool GetDebitActualFreeDayChangeByMinCountFreeDay(IList<bool> hasWorkingTime, int index, DebitActualTimeAccountSettings settings, DateTime date)
        {
            if (hasWorkingTime == null || settings == null || settings.MinCountFreeDaysPerWeek <= 0) return false;
            var monday = index - ((int)date.DayOfWeek + 6) % 7;
            var free = 0;
            for (var i = Math.Max(0, monday); i < Math.Min(hasWorkingTime.Count, monday + 7); i++)
                if (i != index && !hasWorkingTime[i]) free++;
            return free < settings.MinCountFreeDaysPerWeek;
        }
    }
}
