/*
 * Wraps one approval step row and maps each property to its column. Through IValidationStatus,
 * code that sees only the interface gets the step's status as a plain object and its group as a
 * user row.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>A step of the approval of cash fund positions of a cost center and position type (legacy table
    /// CashFundPositionValidationStatuses, which the EF model does not map).</summary>
    [ts_Table("CashFundPositionValidationStatusId", "CashFundPositionValidationStatuses", "CashFundPositionValidationStatus")]
    public class ts_DataCashFundPositionValidationStatus : ts_DataBase, IValidationStatus
    {
        public int CashFundPositionValidationStatusId => Get<int>("CashFundPositionValidationStatusId");
        public int CostCenterId { get => Get<int>("CostCenterId"); set => Set("CostCenterId", value); }
        /// <summary>
        /// The enum is written as a short, so the column holds its number: Expense is stored as 1
        /// and Accepted as 10.
        /// </summary>
        public CashFundPositionType CashFundPositionType { get => Get<CashFundPositionType>("CashFundPositionType"); set => Set("CashFundPositionType", (short)value); }
        public CashFundStatus CashFundStatus { get => Get<CashFundStatus>("CashFundStatus"); set => Set("CashFundStatus", (short)value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public int UserGroupId { get => Get<int>("UserGroupId"); set => Set("UserGroupId", value); }
        public bool CanChangeData { get => Get<bool>("CanChangeData"); set => Set("CanChangeData", value); }

        public object ObjectStatus => CashFundStatus;
        /// <summary>
        /// UserGroupId is resolved through the cache of ts_DataUser rows, so the group is returned
        /// as a user object.
        /// </summary>
        public ts_DataUser Group => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(UserGroupId);
    }
}
