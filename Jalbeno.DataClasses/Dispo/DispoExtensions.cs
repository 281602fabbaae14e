using System;
using System.Collections.Generic;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    public static class DispoExtensions
    {
        /// <summary>The seasons overlapping the period, in order of their start.</summary>
        public static IList<ts_DataSeason> GetOverlappingSeasons(this Zeitraum period) => ts_DataSeason_C.GetOverlappingSeasons(period);

        /// <summary>The flag of the weekday.</summary>
        public static DayOfWeekFlag GetDayOfWeekFlagByWeekday(this DayOfWeek day) => day switch
        {
            DayOfWeek.Monday => DayOfWeekFlag.Monday,
            DayOfWeek.Tuesday => DayOfWeekFlag.Tuesday,
            DayOfWeek.Wednesday => DayOfWeekFlag.Wednesday,
            DayOfWeek.Thursday => DayOfWeekFlag.Thursday,
            DayOfWeek.Friday => DayOfWeekFlag.Friday,
            DayOfWeek.Saturday => DayOfWeekFlag.Saturday,
            DayOfWeek.Sunday => DayOfWeekFlag.Sunday,
            _ => throw UnexpectedEnumValueException.Build(day),
        };
    }
}
