/*
 * Maps a tour row to typed properties and resolves its foreign keys through the shared data cache
 * on each read. Dates are stored without time of day; times sit in separate columns and are read
 * back onto the base date. The Display properties join dates and times into text and a Zeitraum.
 * Contracts and inventory are read once and kept, costs and activities are queried anew each time,
 * and every query uses the tour's own connection or the global one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using Npgsql;

namespace Jalbeno.DataClasses.Tours
{
    /// <summary>
    /// A tour (table Tours): dates with optional times, status, type, organizer, cost unit and owner group, with
    /// its members (tour contracts), costs, inventory and activities.
    /// </summary>
    [ts_Table("TourId", "Tours", "Tour")]
    public class ts_DataTour : ts_DataBase
    {
        /// <summary>The type of a tour (Tours.TourTypeId); its values are the stored numbers.</summary>
        public enum TourTypes { }

        /// <summary>
        /// Filled by TourContracts on first access and kept for the life of this object, so rows
        /// added later are not seen.
        /// </summary>
        private IList<ts_DataTourContract> m_contracts;
        private TourInventoryList m_inventory;

        public int TourId => Get<int>("TourId");
        public string Title { get => Get<string>("Title"); set => Set("Title", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>
        /// The setter drops the time of day, so a value at 14:30 is stored as midnight of that day;
        /// EndDate does the same.
        /// </summary>
        public DateTime StartDate { get => Get<DateTime>("Start"); set => Set("Start", value.Date); }
        public DateTime EndDate { get => Get<DateTime>("End"); set => Set("End", value.Date); }
        /// <summary>Departure time (on the base date), if set.</summary>
        public DateTime? StartTime { get => Time("StartTime"); set => Set("StartTime", value.HasValue ? TimeOnly.FromTimeSpan(value.Value.TimeOfDay) : null); }
        /// <summary>Return time (on the base date), if set.</summary>
        public DateTime? EndTime { get => Time("EndTime"); set => Set("EndTime", value.HasValue ? TimeOnly.FromTimeSpan(value.Value.TimeOfDay) : null); }
        /// <summary>
        /// Without a start time the tour begins at midnight of the start date. With a start time of
        /// 09:15, it begins at the start date plus 9 h 15 min.
        /// </summary>
        public DateTime DisplayStart => StartDate + (StartTime?.TimeOfDay ?? TimeSpan.Zero);
        /// <summary>The return: the end date with its time, the whole end day without one.</summary>
        public DateTime DisplayEnd => EndTime.HasValue ? EndDate + EndTime.Value.TimeOfDay : EndDate.AddDays(1).AddTicks(-1);
        /// <summary>
        /// A one-day tour without times runs from midnight to the last tick of that day.
        /// </summary>
        public Zeitraum Period => new Zeitraum(DisplayStart, DisplayEnd);
        /// <summary>
        /// A same-day tour shows its date once, with optional start and end times. A longer tour
        /// shows both dates, each followed by its time when set. The d and t formats follow the
        /// current culture.
        /// </summary>
        public string DisplayPeriod => StartDate == EndDate
            ? $"{StartDate:d}{(StartTime.HasValue ? $" {StartTime:t}" : "")}{(EndTime.HasValue ? $" - {EndTime:t}" : "")}"
            : $"{StartDate:d}{(StartTime.HasValue ? $" {StartTime:t}" : "")} - {EndDate:d}{(EndTime.HasValue ? $" {EndTime:t}" : "")}";
        public bool IsCanceled { get => Get<bool>("IsCanceled"); set => Set("IsCanceled", value); }
        public bool IsDutyTour { get => Get<bool>("IsDutyTour"); set => Set("IsDutyTour", value); }
        public DateTime? LastExportDate { get => Get<DateTime?>("LastExportDate"); set => Set("LastExportDate", value?.Date); }
        public DateTime CreateAt => Created;
        /// <summary>
        /// A value read from the UC column is converted to an int id and resolved through the
        /// cache; when GetValue returns null there is no user.
        /// </summary>
        public ts_DataUser UserCreate => GetValue("UC") is { } id ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(Convert.ToInt32(id)) : null;

        public TourTypes TourType { get => Get<TourTypes>("TourTypeId"); set => Set("TourTypeId", value); }
        public int StatusId { get => Get<int>("Status"); set => Set("Status", value); }
        public ts_DataTourStatus Status
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTourStatus_C, ts_DataTourStatus>(StatusId);
            // Assigning null stores 0 as the status id.
            set => StatusId = value?.TourStatusId ?? 0;
        }
        public int? ContactId { get => Get<int?>("ContactId"); set => Set("ContactId", value); }
        /// <summary>The organizer (host) of the tour.</summary>
        public ts_DataPerson Contact => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(ContactId);
        public int CostUnitId { get => Get<int>("CostUnitId"); set => Set("CostUnitId", value); }
        public ts_DataCostUnit CostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(CostUnitId);
        public int? BudgetItemId { get => Get<int?>("BudgetItemId"); set => Set("BudgetItemId", value); }
        public ts_DataBudgetItem BudgetItem => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBudgetItem_C, ts_DataBudgetItem>(BudgetItemId);
        public int? PaymentCurrencyId { get => Get<int?>("PaymentCurrencyId"); set => Set("PaymentCurrencyId", value); }
        public ts_DataCurrency PaymentCurrency => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCurrency_C, ts_DataCurrency>(PaymentCurrencyId);
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);

        /// <summary>The current user's right on the tour, from the Tours rights of its owner group.</summary>
        public SQLRight Permission
        {
            get
            {
                // The checks run in order. No current user gives None and dbo gives Write.
                // Otherwise the Tours right on the owner group decides: no owner group or no right
                // gives None, Write or higher gives Write, and any lower level gives Read.
                var user = ts_evt.Security?.User;
                if (user == null) return SQLRight.None;
                if (user.IsDbo) return SQLRight.Write;
                // When the user holds several rows for this group and area, GetUserGroup returns
                // the one with the highest HasWritePermission.
                var group = OwnerGroup == null ? null : user.GetUserGroup(OwnerGroup, ts_DataPermission.ts_PermissionArea.Tours);
                return group == null ? SQLRight.None : group.HasWritePermission >= GroupRight.Write ? SQLRight.Write : SQLRight.Read;
            }
        }

        /// <summary>The members of the tour (read when first asked for).</summary>
        public IList<ts_DataTourContract> TourContracts
            => m_contracts ??= IsNew ? new List<ts_DataTourContract>() : new ts_DataTourContract_C(Con, this).ToList();

        /// <summary>The costs booked on the tour's cost unit within its dates.</summary>
        public IList<ts_DataTourCost> TourCosts
            => IsNew ? new List<ts_DataTourCost>() : new ts_DataTourCost_C(Con, this).ToList();

        /// <summary>The inventory taken on the tour (read when first asked for).</summary>
        public TourInventoryList TourInventory => m_inventory ??= new TourInventoryList(this);

        /// <summary>The activities assigned to the tour (ActivityDetails.TourId).</summary>
        public IList<ts_DataActivity> Activities
        {
            get
            {
                if (IsNew) return new List<ts_DataActivity>();
                var con = Con;
                // Table and column names come from the connection's lookup and are quoted, while
                // the tour id is passed as parameter p0.
                var table = con.FindTable("ActivityDetails", "ActivityDetail");
                var ids = con.ExecuteReaderToList(
                    $"SELECT {TsDBA.Quote(con.FindColumn(table, "ActivityId"))} FROM {TsDBA.Quote(table)} WHERE {TsDBA.Quote(con.FindColumn(table, "TourId"))} = @p0",
                    r => Convert.ToInt32(r.GetValue(0)), CommandType.Text, new NpgsqlParameter("p0", TourId));
                // With no ids the second query is skipped; otherwise the activities are loaded by
                // id through ActivityFilter and sorted by Start.
                return ids.Count == 0 ? new List<ts_DataActivity>() : new ts_DataActivity_C(con, new ActivityFilter { ActivityIds = ids }).OrderBy(n => n.Start).ToList();
            }
        }

        /// <summary>
        /// Every query here goes through this, so a tour without a connection of its own uses the
        /// global one.
        /// </summary>
        private TsDBA Con => Connection ?? ts_evt.aktConnection;

        /// <summary>
        /// Accepts the stored time as TimeSpan, TimeOnly or DateTime and puts its time of day on
        /// the start of the base date period. For example, 18:30 becomes the base date at 18:30;
        /// any other value gives null.
        /// </summary>
        private DateTime? Time(string column) => GetValue(column) switch
        {
            TimeSpan ts => ts_DateTime.BaseDatePeriod.Start + ts,
            TimeOnly t => ts_DateTime.BaseDatePeriod.Start + t.ToTimeSpan(),
            DateTime dt => ts_DateTime.BaseDatePeriod.Start + dt.TimeOfDay,
            _ => null,
        };

        public override string ToString() => Title;
    }
}
