/*
 * Exposes validation statuses for one cost center and cash fund position type, loading them once
 * from the active connection and caching them as a list.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.Core.Services;

public partial class CashFundValidationType : IValidationType
{
    private ts_DataCostCenter m_costCenter;

    private readonly CashFundPositionType m_cashFundPositionType;

    private IEnumerable<IValidationStatus> m_validationStatus;

    public IEnumerable<IValidationStatus> Status
    {
        // The first read fills the cache, so later reads return the same list even if m_costCenter
        // changes afterwards.
        get { return m_validationStatus ?? (m_validationStatus = new ts_DataCashFundPositionValidationStatus_C(ts_evt.aktConnection, m_costCenter, m_cashFundPositionType).OfType<IValidationStatus>().ToList()); }
    }
}
