/*
 * Collection of cast history entries, built on the shared base list; the filtered constructor
 * passes its filter with a null user context.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataCastHistory_C : ts_DataBase_C<ts_DataCastHistory>
    {
        public ts_DataCastHistory_C(TsDBA connection) : base(connection) { }
        /// <summary>The entries the filter (HistorySettingsFilter.GetCastHistoryFilter) selects.</summary>
        public ts_DataCastHistory_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }
    }
}
