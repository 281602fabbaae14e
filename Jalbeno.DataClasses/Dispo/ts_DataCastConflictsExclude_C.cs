/*
 * Loads accepted-conflict rows: all rows, one by key, or those whose ActivityId1 is in a
 * comma-separated list. For example, "1, 2,,3" becomes 1, 2 and 3, with empty pieces dropped and
 * spaces trimmed.
 */
using System;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataCastConflictsExclude_C : ts_DataBase_C<ts_DataCastConflictsExclude>
    {
        public ts_DataCastConflictsExclude_C(TsDBA connection) : base(connection) { }
        public ts_DataCastConflictsExclude_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The exclusions whose first activity is one of the activity keys separated by ',' ("1,2,3").</summary>
        public ts_DataCastConflictsExclude_C(TsDBA connection, string activityIds)
            : base(connection, new ActivityFilter { ActivityIds = (activityIds ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(int.Parse).ToArray() }, null) { }

        private sealed class ActivityFilter : ts_DataFilter
        {
            /// <summary>
            /// A null or empty input string gives an empty array, and an entry such as "x" makes
            /// int.Parse throw before any query runs.
            /// </summary>
            public int[] ActivityIds { get; init; }

            protected internal override void Apply(ts_Query q) => q.In("ActivityId1", ActivityIds);
        }
    }
}
