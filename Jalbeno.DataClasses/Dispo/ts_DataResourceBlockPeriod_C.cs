/*
 * Loads resource block periods, either all of them or those of one resource.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Each row blocks one unit for a tour.
    /// </summary>
    public class ts_DataResourceBlockPeriod_C : ts_DataBase_C<ts_DataResourceBlockPeriod>
    {
        /// <summary>
        /// Holds all block periods.
        /// </summary>
        public ts_DataResourceBlockPeriod_C(TsDBA connection) : base(connection) { }

        /// <summary>The block periods of the resource.</summary>
        public ts_DataResourceBlockPeriod_C(TsDBA connection, ts_DataResource resource)
            : base(connection, new ColumnFilter("ResourceId", new object[] { resource.ResourceId }), null) { }
    }
}
