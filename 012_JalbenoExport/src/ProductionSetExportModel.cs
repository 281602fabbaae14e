using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export
{
    /// <summary>The production sets (projects, festivals) exports write.</summary>
    public static class ProductionSetExportModel
    {
        /// <summary>The sets the memberships belong to, each once.</summary>
        public static IList<ts_DataProductionSet> GetProductionSets(TsDBA connection, IEnumerable<ts_DataProductionSetItem> items)
            => new ts_DataProductionSet_C(connection, items.Select(i => i.ProductionSetId).Distinct().ToList()).ToList();
    }
}
