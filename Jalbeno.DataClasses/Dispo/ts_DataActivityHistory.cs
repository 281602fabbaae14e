/*
 * Maps one ActivityHistories row to typed properties that read and write its columns by name, and
 * looks up the related type, status, variant, location, production and creating user by id in the
 * data cache. Start and end combine the stored date with optional time columns. The current user's
 * confirmation is fetched once on first access and kept in two fields, which the setter can also
 * fill.
 */
using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A change of an activity: the activity's values after the change and what changed (table ActivityHistories).</summary>
    [ts_Table("Xhid", "ActivityHistories", "ActivityHistory")]
    public class ts_DataActivityHistory : ts_DataBase
    {
        /// <summary>
        /// Null both before the first read and when the user has no confirmation;
        /// m_confirmationRead tells these two cases apart.
        /// </summary>
        private ts_dataHistoryConfirmations m_confirmation;
        /// <summary>
        /// Once this is set, by a lookup or by an assignment, no further query runs, even when the
        /// result was null.
        /// </summary>
        private bool m_confirmationRead;

        public int XHID => Get<int>("Xhid");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int LocationId { get => Get<int>("LocationId"); set => Set("LocationId", value); }
        public int ActivityTypeId { get => Get<int>("ActivityTypeId"); set => Set("ActivityTypeId", value); }
        /// <summary>
        /// Stored as short: the getter widens it and the setter casts it back, so values must fit
        /// the short range.
        /// </summary>
        public int ActivityStatusId { get => Get<short>("ActivityStatusId"); set => Set("ActivityStatusId", (short)value); }
        public int VariantId { get => Get<int>("VariantId"); set => Set("VariantId", value); }
        /// <summary>
        /// Only the day is stored, so a time in the assigned value is dropped. VonZeit adds
        /// StartTime back: 19:30 gives the day at 19:30, and a missing time gives midnight.
        /// </summary>
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", DateOnly.FromDateTime(value)); }
        /// <summary>The activity's start as changed.</summary>
        public DateTime VonZeit => Date.Date + (Get<TimeOnly?>("StartTime")?.ToTimeSpan() ?? TimeSpan.Zero);
        /// <summary>The activity's end as changed.</summary>
        public DateTime PublicEndTime => Date.Date + (Get<TimeOnly?>("EndTime")?.ToTimeSpan() ?? TimeSpan.Zero);
        public string ArtisticNote { get => Get<string>("ArtisticNote"); set => Set("ArtisticNote", value); }
        public bool IsSecret { get => Get<bool>("IsSecret"); set => Set("IsSecret", value); }
        public XHMode XhMode { get => Get<XHMode>("Xhmode"); set => Set("Xhmode", (byte)value); }
        /// <summary>What changed, with tags ("[start]") for the changed values.</summary>
        public string XHDetails { get => Get<string>("Xhdetails"); set => Set("Xhdetails", value); }
        public string XHInfo { get => Get<string>("Xhinfo"); set => Set("Xhinfo", value); }
        public string XHBem { get => Get<string>("Xhbem"); set => Set("Xhbem", value); }
        public bool XHRelevant { get => Get<bool>("Xhrelevant"); set => Set("Xhrelevant", value); }
        /// <summary>The Windows user who made the change (older entries).</summary>
        public string XHWinUser => Get<string>("XhwinUser");
        public DateTime CreateAt => Created;
        /// <summary>
        /// A null UC column gives null; otherwise its value is converted to int for the user
        /// lookup.
        /// </summary>
        public ts_DataUser UserCreate => GetValue("UC") is { } uc ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(Convert.ToInt32(uc)) : null;

        public ts_DataActivityType ActivityType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeId);
        public ts_DataActivityStatus ActivityStatus => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityStatus_C, ts_DataActivityStatus>(ActivityStatusId);
        public ts_DataVariant Variant => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataVariant_C, ts_DataVariant>(VariantId);
        public ts_DataLocation Stage => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(LocationId);
        /// <summary>The production.</summary>
        public ts_DataProduction Stueck => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);

        /// <summary>The current user's acknowledgement of the entry (read on first use), null when not acknowledged.</summary>
        public ts_dataHistoryConfirmations ConfirmationCurrentUser
        {
            get
            {
                // For a new row no query runs, yet the flag is still set, so after saving the row
                // does not look its confirmation up again.
                if (!m_confirmationRead && !IsNew) m_confirmation = ts_dataHistoryConfirmations.GetForCurrentUser(ts_dataHistoryConfirmations.HistoryTable.TS_xactivity_history, XHID);
                m_confirmationRead = true;
                return m_confirmation;
            }
            set { m_confirmation = value; m_confirmationRead = true; }
        }
    }
}
