using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSeason_C : ts_DataBase_C<ts_DataSeason>
    {
        public ts_DataSeason_C(TsDBA connection) : base(connection) { }
        public ts_DataSeason_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The seasons overlapping the period (touching counts), in order of their start.</summary>
        public static IList<ts_DataSeason> GetOverlappingSeasons(Zeitraum period)
            => ts_evt.DataCache.GetMasterDataList<ts_DataSeason_C, ts_DataSeason>().Where(n => n.Period.OverlapsWith(period)).OrderBy(n => n.Start).ToList();

        /// <summary>The seasons overlapping the days of the period.</summary>
        public static IList<ts_DataSeason> GetOverlappingSeasons(DatePeriod period) => GetOverlappingSeasons(period.ToDate_DateTimePeriod());
        /// <summary>The seasons that take in a part of the period (as GetOverlappingSeasons).</summary>
        public static IList<ts_DataSeason> GetIncludingSeasons(DatePeriod period) => GetOverlappingSeasons(period);

        /// <summary>The season the period starts in; null when none does.</summary>
        public static ts_DataSeason GetSeasonFromPeriod(Zeitraum period)
            => GetOverlappingSeasons(period).Where(n => n.Period.ContainsDate(period.Start)).OrderBy(n => n.Period.Start).FirstOrDefault();

        /// <summary>The earliest season overlapping the period; null when none does.</summary>
        public static ts_DataSeason GetFirstOverlappingSeasons(Zeitraum period) => GetOverlappingSeasons(period).OrderBy(n => n.Period.Start).FirstOrDefault();

        /// <summary>The season the day lies in; null when none does.</summary>
        public static ts_DataSeason GetSeasonFromDate(System.DateTime date)
            => ts_evt.DataCache.GetMasterDataList<ts_DataSeason_C, ts_DataSeason>().Where(n => n.Period.ContainsDate(date)).OrderBy(n => n.Period.Start).FirstOrDefault();

        public static ts_DataSeason GetSeasonFromDate(Date date) => GetSeasonFromDate(date.ToDateTime());

        /// <summary>The season of the current user (BasicCache.SeasonsOfCurrentUser) the day lies in; null when none does.</summary>
        public static ts_DataSeason GetSeasonOfCurrentUserFromDate(System.DateTime date)
            => ts_evt.BasicCache.SeasonsOfCurrentUser.FirstOrDefault(n => n.Period.ContainsDate(date));
    }
}
