/*
 * Maps one order workflow row and loads its steps once: a private collection class, narrowed by a
 * filter on the workflow id, queries the step rows, which are then sorted by Sort in memory and
 * kept. Status hands out the same steps through the IValidationStatus interface for code that
 * treats workflows generically.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>The approval workflow of orders of a kind, for one cost center or all (table OrderValidationTypes).</summary>
    [ts_Table("OrderValidationTypeId", "OrderValidationTypes", "OrderValidationType")]
    public class ts_DataOrderValidationType : ts_DataBase, IValidationType
    {
        /// <summary>
        /// Filled on the first read of OrderValidationApprovalStatus and never refreshed, so steps
        /// changed in the database afterwards are not seen.
        /// </summary>
        private IList<ts_DataOrderValidationApprovalStatus> m_steps;

        public int OrderValidationTypeId => Get<int>("OrderValidationTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public OrderType OrderType { get => Get<OrderType>("OrderType"); set => Set("OrderType", value); }
        public int? CostCenterId { get => Get<int?>("CostCenterId"); set => Set("CostCenterId", value); }

        /// <summary>The steps of the workflow ordered by Sort (read when first asked for).</summary>
        public IList<ts_DataOrderValidationApprovalStatus> OrderValidationApprovalStatus
            => m_steps ??= IsNew ? new List<ts_DataOrderValidationApprovalStatus>()
                : new StepLoader(Connection ?? ts_evt.aktConnection, OrderValidationTypeId).OrderBy(n => n.Sort).ToList();

        /// <summary>
        /// Returns the kept list itself, so it triggers the same one-time load.
        /// </summary>
        public IEnumerable<IValidationStatus> Status => OrderValidationApprovalStatus;

        public override string ToString() => Name;

        private sealed class StepLoader : ts_DataBase_C<ts_DataOrderValidationApprovalStatus>
        {
            public StepLoader(TsDBA connection, int typeId) : base(connection, new TypeFilter(typeId), null) { }
        }

        private sealed class TypeFilter : ts_DataFilter
        {
            private readonly int m_typeId;
            public TypeFilter(int typeId) { m_typeId = typeId; }
            protected internal override void Apply(ts_Query q) => q.Equal("OrderValidationTypeId", m_typeId);
        }
    }
}
