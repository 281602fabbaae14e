/*
 * Loads production sets: all of them, one by key, or those with the given keys.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Rows of ProductionSets.
    /// </summary>
    public class ts_DataProductionSet_C : ts_DataBase_C<ts_DataProductionSet>
    {
        public ts_DataProductionSet_C(TsDBA connection) : base(connection) { }
        public ts_DataProductionSet_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>
        /// The keys are passed to the base class as they are.
        /// </summary>
        public ts_DataProductionSet_C(TsDBA connection, IEnumerable<int> ids) : base(connection, ids) { }
    }
}
