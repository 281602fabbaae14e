/*
 * Loads production field values, either all of them, one by key, or those of a given production.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// All rows are of the table ProductionFieldData.
    /// </summary>
    public class ts_DataProductionFieldData_C : ts_DataBase_C<ts_DataProductionFieldData>
    {
        /// <summary>
        /// Holds all field values.
        /// </summary>
        public ts_DataProductionFieldData_C(TsDBA connection) : base(connection) { }
        /// <summary>
        /// Holds the single value with this key.
        /// </summary>
        public ts_DataProductionFieldData_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The field values of the production.</summary>
        public ts_DataProductionFieldData_C(TsDBA connection, ts_DataProduction production) : base(connection, new ByColumn("ProductionId", production.ProductionId), null) { }
    }
}
