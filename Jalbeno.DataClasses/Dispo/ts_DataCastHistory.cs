using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A change of a cast: who was cast in which role of which activity, and before whom (table CastHistories).</summary>
    [ts_Table("CastHistoryId", "CastHistories", "CastHistory")]
    public class ts_DataCastHistory : ts_DataBase
    {
        private ts_dataHistoryConfirmations m_confirmation;
        private bool m_confirmationRead;

        public int XHID => Get<int>("CastHistoryId");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int RoleId { get => Get<int>("RoleId"); set => Set("RoleId", value); }
        public int? PersonId { get => Get<int?>("PersonId"); set => Set("PersonId", value); }
        public int? OldPersonId { get => Get<int?>("OldPersonId"); set => Set("OldPersonId", value); }
        /// <summary>The day of the activity.</summary>
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value); }
        public XHMode XHMode { get => Get<XHMode>("Xhmode"); set => Set("Xhmode", (byte)value); }
        public string XHDetails { get => Get<string>("Xhdetails"); set => Set("Xhdetails", value); }
        /// <summary>Who was changed, as text.</summary>
        public string Description { get => Get<string>("Xhinfo"); set => Set("Xhinfo", value); }
        public string Note { get => Get<string>("Xhbem"); set => Set("Xhbem", value); }
        public bool XHRelevant { get => Get<bool>("Xhrelevant"); set => Set("Xhrelevant", value); }
        public DateTime CreateAt => Created;
        public ts_DataUser UserCreate => GetValue("UC") is { } uc ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(Convert.ToInt32(uc)) : null;

        public ts_DataRole Role => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRole_C, ts_DataRole>(RoleId);
        /// <summary>The person cast by the change.</summary>
        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        /// <summary>The person cast before the change.</summary>
        public ts_DataPerson OldPerson => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(OldPersonId);
        /// <summary>The activity is a performance.</summary>
        public bool IsPerformance => new ts_DataActivity_C(Connection ?? ts_evt.aktConnection, ActivityId).Find(_ => true)?.ActivityType?.IsPerformance == true;

        /// <summary>Makes the entry one of the cast: its activity, role, person and the activity's date.</summary>
        public void SetCast(ts_DataCast cast)
        {
            ActivityId = cast.ActivityId;
            RoleId = cast.RoleId;
            PersonId = cast.PersonId;
            Date = cast.Activity?.Date ?? Date;
        }

        /// <summary>The current user's acknowledgement of the entry (read on first use), null when not acknowledged.</summary>
        public ts_dataHistoryConfirmations ConfirmationCurrentUser
        {
            get
            {
                if (!m_confirmationRead && !IsNew) m_confirmation = ts_dataHistoryConfirmations.GetForCurrentUser(ts_dataHistoryConfirmations.HistoryTable.TS_xorder, XHID);
                m_confirmationRead = true;
                return m_confirmation;
            }
            set { m_confirmation = value; m_confirmationRead = true; }
        }
    }
}
