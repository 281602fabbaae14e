using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataProductionSetItem_C : ts_DataBase_C<ts_DataProductionSetItem>
    {
        public ts_DataProductionSetItem_C(TsDBA connection) : base(connection) { }
        public ts_DataProductionSetItem_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The set memberships of the productions.</summary>
        public ts_DataProductionSetItem_C(TsDBA connection, IEnumerable<ts_DataProduction> productions)
            : base(connection, new ProductionFilter(productions.Select(p => p.ProductionId).ToArray()), null) { }

        private sealed class ProductionFilter : ts_DataFilter
        {
            private readonly int[] m_productionIds;
            public ProductionFilter(int[] productionIds) { m_productionIds = productionIds; }
            protected internal override void Apply(ts_Query query) => query.In("ProductionId", m_productionIds);
        }
    }
}
