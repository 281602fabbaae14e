using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses
{
    /// <summary>A user's acknowledgement of a history entry (of the activity or the cast history) (table HistoryConfirmations).</summary>
    [ts_Table("HistoryConfirmationId", "HistoryConfirmations", "HistoryConfirmation")]
    public class ts_dataHistoryConfirmations : ts_DataBase
    {
        /// <summary>The history a confirmed entry belongs to (named after the legacy tables).</summary>
        public enum HistoryTable : byte
        {
            TS_xactivity_history = 1,
            TS_xorder = 2
        }

        public int HistoryConfirmationId => Get<int>("HistoryConfirmationId");
        public HistoryTable Table { get => Get<HistoryTable>("HistoryTable"); set => Set("HistoryTable", (byte)value); }
        /// <summary>The key (XHID) of the confirmed entry.</summary>
        public int XHID { get => Get<int>("XHID"); set => Set("XHID", value); }
        public int UserId { get => Get<int>("UserId"); set => Set("UserId", value); }

        /// <summary>The current user's confirmation of the entry, null when there is none.</summary>
        public static ts_dataHistoryConfirmations GetForCurrentUser(HistoryTable table, int xhid)
        {
            var user = ts_evt.Security?.User;
            if (user == null || ts_evt.aktConnection == null) return null;
            return new ts_dataHistoryConfirmations_C(ts_evt.aktConnection, table, xhid).FirstOrDefault(n => n.UserId == user.UserID);
        }
    }
}
