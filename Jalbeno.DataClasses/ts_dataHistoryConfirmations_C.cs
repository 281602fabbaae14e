/*
 * Collection of history confirmations, built from a connection alone or for one history entry,
 * given by its history table and key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_dataHistoryConfirmations_C : ts_DataBase_C<ts_dataHistoryConfirmations>
    {
        public ts_dataHistoryConfirmations_C(TsDBA connection) : base(connection) { }
        /// <summary>The confirmations of the history entry.</summary>
        public ts_dataHistoryConfirmations_C(TsDBA connection, ts_dataHistoryConfirmations.HistoryTable table, int xhid)
            : base(connection, new EntryFilter(table, xhid), null) { }

        private sealed class EntryFilter : ts_DataFilter
        {
            private readonly ts_dataHistoryConfirmations.HistoryTable m_table;
            private readonly int m_xhid;
            public EntryFilter(ts_dataHistoryConfirmations.HistoryTable table, int xhid) { m_table = table; m_xhid = xhid; }
            /// <summary>
            /// ts_Query joins the two conditions with AND: the table is matched as its byte value
            /// and the entry by XHID. GetForCurrentUser then picks the current user's row from the
            /// result.
            /// </summary>
            protected internal override void Apply(ts_Query q) => q.Equal("HistoryTable", (byte)m_table).Equal("XHID", m_xhid);
        }
    }
}
