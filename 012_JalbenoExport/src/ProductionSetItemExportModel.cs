using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export
{
    /// <summary>The memberships of productions in production sets (projects, festivals) as exports write them.</summary>
    public class ProductionSetItemExportModel
    {
        public int ProductionSetItemId { get; set; }
        public int ProductionSetId { get; set; }
        public int ProductionId { get; set; }

        /// <summary>The set memberships of the productions.</summary>
        public static IList<ts_DataProductionSetItem> GetProductionSetItems(TsDBA connection, IEnumerable<ts_DataProduction> productions)
            => new ts_DataProductionSetItem_C(connection, productions.ToList()).ToList();
    }
}
