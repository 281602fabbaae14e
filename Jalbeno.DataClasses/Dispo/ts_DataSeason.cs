/*
 * Maps one Seasons row and derives views from it. Period reads the StartDate and EndDate columns,
 * and Start, Ende, StartDate, EndDate and DatePeriod all come from Period. The ticket prices and
 * owner-group settings are built on first use and then kept in private fields for the life of the
 * object. PreviousSeason, by contrast, searches the cached season list again on every read.
 */
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A season (table Seasons).</summary>
    [ts_Table("SeasonId", "Seasons", "Season")]
    public class ts_DataSeason : ts_DataBase
    {
        public int SeasonId => Get<int>("SeasonId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public Zeitraum Period => GetPeriod("StartDate", "EndDate");
        public System.DateTime Start => Period.Start;
        public System.DateTime Ende => Period.End;

        public override string ToString() => Name;

        public Date StartDate => Date.FromDateTime(Period.Start);
        public Date EndDate => Date.FromDateTime(Period.End);

        /// <summary>
        /// SeasonPriceBySeatPlanId fills this field once, so prices added to the cache later are
        /// not seen by this object.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Ticketing.ts_DataTicketPrice>> m_prices;
        /// <summary>The season's ticket prices by the seating plan of their seat group.</summary>
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Ticketing.ts_DataTicketPrice>> SeasonPriceBySeatPlanId => m_prices ??=
            System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.GroupBy(
                System.Linq.Enumerable.Where(Global.ts_evt.DataCache.GetMasterDataList<Ticketing.ts_DataTicketPrice_C, Ticketing.ts_DataTicketPrice>(), n => n.SeasonId == SeasonId),
                n => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Ticketing.ts_DataSeatGroup_C, Ticketing.ts_DataSeatGroup>(n.SeatGroupId)?.SeatingPlanId ?? 0),
                g => g.Key, g => System.Linq.Enumerable.ToList(g));

        /// <summary>
        /// SeasonOwnerGroupSettings fills this field with a single query on first use; settings
        /// saved after that are not seen by this object.
        /// </summary>
        private System.Collections.Generic.Dictionary<Security.ts_DataOwnerGroup, ts_DataSeasonOwnerGroupSetting> m_ownerGroupSettings;
        /// <summary>The season's cost settings by owner group (table SeasonOwnerGroupSettings), read once.</summary>
        public System.Collections.Generic.Dictionary<Security.ts_DataOwnerGroup, ts_DataSeasonOwnerGroupSetting> SeasonOwnerGroupSettings => m_ownerGroupSettings ??=
            System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.Where(new ts_DataSeasonOwnerGroupSetting_C(Connection ?? Global.ts_evt.aktConnection, this), n => n.OwnerGroup != null),
                n => n.OwnerGroup, n => n);

        /// <summary>
        /// Built from Period on every read.
        /// </summary>
        public DatePeriod DatePeriod => DatePeriod.GetDatePeriodFromDateTimePeriod(Period);
        /// <summary>The season that ends last before this one starts; null for the first.</summary>
        public ts_DataSeason PreviousSeason => System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OrderByDescending(
            System.Linq.Enumerable.Where(Global.ts_evt.DataCache.GetMasterDataList<ts_DataSeason_C, ts_DataSeason>(), n => n.Period.End < Period.Start), n => n.Period.End));
    }
}
