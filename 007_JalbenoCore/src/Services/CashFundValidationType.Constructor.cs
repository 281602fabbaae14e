/*
 * Creates a cash fund validation type for one cost center and position type, storing both in
 * fields.
 */
using Jalbeno.DataClasses.Budget;

namespace Jalbeno.Core.Services;

public partial class CashFundValidationType
{
    public CashFundValidationType(ts_DataCostCenter costCenter, CashFundPositionType cashFundPositionType)
    {
        m_costCenter = costCenter;
        m_cashFundPositionType = cashFundPositionType;
    }
}
