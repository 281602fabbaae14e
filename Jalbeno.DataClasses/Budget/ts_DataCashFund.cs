using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>A cash fund of a cost center (legacy table CashFunds, which the EF model does not map).</summary>
    [ts_Table("CashFundId", "CashFunds", "CashFund")]
    public class ts_DataCashFund : ts_DataBase
    {
        public int CashFundId => Get<int>("CashFundId");
        public int CostCenterId { get => Get<int>("CostCenterId"); set => Set("CostCenterId", value); }
        public ts_DataCostCenter CostCenter => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostCenter_C, ts_DataCostCenter>(CostCenterId);
    }
}
