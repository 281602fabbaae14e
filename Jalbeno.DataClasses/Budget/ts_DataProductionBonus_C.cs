/*
 * Collection of production bonus records, by connection, by id, by production through a
 * ProductionId filter, or, inside the assembly, by any filter.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataProductionBonus_C : ts_DataBase_C<ts_DataProductionBonus>
    {
        public ts_DataProductionBonus_C(TsDBA connection) : base(connection) { }
        public ts_DataProductionBonus_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>
        /// production must not be null, since its id becomes the filter value.
        /// </summary>
        public ts_DataProductionBonus_C(TsDBA connection, ts_DataProduction production) : base(connection, new ByColumn("ProductionId", production.ProductionId), null) { }
        internal ts_DataProductionBonus_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }
    }
}
