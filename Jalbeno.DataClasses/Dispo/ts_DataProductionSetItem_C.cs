/*
 * Loads production set memberships: all of them, one by key, or those of a list of productions.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Rows of ProductionSetItems.
    /// </summary>
    public class ts_DataProductionSetItem_C : ts_DataBase_C<ts_DataProductionSetItem>
    {
        /// <summary>
        /// Holds all memberships.
        /// </summary>
        public ts_DataProductionSetItem_C(TsDBA connection) : base(connection) { }
        /// <summary>
        /// Holds the single membership with this key.
        /// </summary>
        public ts_DataProductionSetItem_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The set memberships of the productions.</summary>
        public ts_DataProductionSetItem_C(TsDBA connection, IEnumerable<ts_DataProduction> productions)
            : base(connection, new ColumnFilter("ProductionId", productions.Select(p => (object)p.ProductionId)), null) { }
    }
}
