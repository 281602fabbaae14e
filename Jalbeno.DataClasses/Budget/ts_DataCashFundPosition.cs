using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>A position of a cash fund (legacy table CashFundPositions, which the EF model does not map).</summary>
    [ts_Table("CashFundPositionId", "CashFundPositions", "CashFundPosition")]
    public class ts_DataCashFundPosition : ts_DataBase
    {
        public int CashFundPositionId => Get<int>("CashFundPositionId");
        public int CashFundId { get => Get<int>("CashFundId"); set => Set("CashFundId", value); }
        public ts_DataCashFund CashFund => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCashFund_C, ts_DataCashFund>(CashFundId);
        public CashFundPositionType CashFundPositionType { get => Get<CashFundPositionType>("CashFundPositionType"); set => Set("CashFundPositionType", (short)value); }
        public CashFundStatus CashFundStatus { get => Get<CashFundStatus>("CashFundStatus"); set => Set("CashFundStatus", (short)value); }

        /// <summary>The current user's right on the position, from the rights on its cost center's owner groups.</summary>
        public SQLRight Permission
        {
            get
            {
                var user = ts_evt.Security?.User;
                if (user == null) return SQLRight.None;
                if (user.IsDbo) return SQLRight.Write;
                var groups = CashFund?.CostCenter?.OwnerGroups?.Select(g => user.UserGroups.FirstOrDefault(n => n.OwnerGroupId == g.OwnerGroupId)).Where(n => n != null).ToList();
                return groups == null || groups.Count == 0 ? SQLRight.None : groups.Any(n => n.HasWritePermission >= GroupRight.Write) ? SQLRight.Write : SQLRight.Read;
            }
        }
    }
}
