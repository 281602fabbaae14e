/*
 * Loads cash fund position validation steps, either through the plain base constructor or narrowed
 * by a private filter to one cost center and one position type, sorted by Sort. The filtered
 * constructor reads costCenter.CostCenterId, so it needs a non-null cost center.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataCashFundPositionValidationStatus_C : ts_DataBase_C<ts_DataCashFundPositionValidationStatus>
    {
        public ts_DataCashFundPositionValidationStatus_C(TsDBA connection) : base(connection) { }
        /// <summary>The steps for the cost center's positions of the type, ordered by Sort.</summary>
        public ts_DataCashFundPositionValidationStatus_C(TsDBA connection, ts_DataCostCenter costCenter, CashFundPositionType positionType)
            : base(connection, new StepFilter(costCenter.CostCenterId, positionType), null) { }

        private sealed class StepFilter : ts_DataFilter
        {
            private readonly int m_costCenterId;
            private readonly CashFundPositionType m_positionType;
            public StepFilter(int costCenterId, CashFundPositionType positionType) { m_costCenterId = costCenterId; m_positionType = positionType; }
            protected internal override void Apply(ts_Query q)
            {
                q.Equal("CostCenterId", m_costCenterId);
                // The enum is compared as a short, the form the column holds, so the value is cast
                // before it becomes a parameter.
                q.Equal("CashFundPositionType", (short)m_positionType);
                q.OrderBy = q.C("Sort");
            }
        }
    }
}
