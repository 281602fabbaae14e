using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>Reads the contacts of the stages and their addresses ahead into the cache, before the address fields of many stages are read.</summary>
        public static void PreLoadStageAdress(this IEnumerable<ts_DataLocation> stages)
        {
            var personIds = stages.Where(s => s.PersonId.HasValue).Select(s => s.PersonId.Value).Distinct();
            foreach (var person in Global.ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<Personal.ts_DataPerson_C, Personal.ts_DataPerson>(personIds))
                _ = person.Adressen;
        }
    }
}
