/*
 * Collection of ActivityHistories rows: all rows through the plain constructor, or the rows a
 * prepared ts_DataFilter selects.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityHistory_C : ts_DataBase_C<ts_DataActivityHistory>
    {
        public ts_DataActivityHistory_C(TsDBA connection) : base(connection) { }
        /// <summary>The entries the filter (HistorySettingsFilter.GetActivityHistoryFilter) selects.</summary>
        public ts_DataActivityHistory_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }
    }
}
