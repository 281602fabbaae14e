using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>
    /// A step of an order approval workflow (table OrderValidationApprovalStatuses): the approval status, whether
    /// orders in it are printable, and what canceling them does. The table names no user group for a step.
    /// </summary>
    [ts_Table("OrderValidationApprovalStatusId", "OrderValidationApprovalStatuses", "OrderValidationApprovalStatus")]
    public class ts_DataOrderValidationApprovalStatus : ts_DataBase, IValidationStatus
    {
        public int OrderValidationApprovalStatusId => Get<int>("OrderValidationApprovalStatusId");
        public int OrderValidationTypeId { get => Get<int>("OrderValidationTypeId"); set => Set("OrderValidationTypeId", value); }
        public int OrderApprovalStatusId { get => Get<int>("OrderApprovalStatusId"); set => Set("OrderApprovalStatusId", value); }
        public ts_DataOrderApprovalStatus OrderApprovalStatus
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOrderApprovalStatus_C, ts_DataOrderApprovalStatus>(OrderApprovalStatusId);
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public bool IsPrintable { get => Get<bool>("IsPrintable"); set => Set("IsPrintable", value); }
        public bool CanEditCanceledMetaData { get => Get<bool>("CanEditCanceledMetaData"); set => Set("CanEditCanceledMetaData", value); }
        public OrderCancelBehaviour CancelBehavior { get => Get<OrderCancelBehaviour>("CancelBehavior"); set => Set("CancelBehavior", value); }
        public int? CancelOrderStatusId { get => Get<int?>("CancelOrderStatusId"); set => Set("CancelOrderStatusId", value); }
        /// <summary>The status a canceled order gets in this step, or null to keep its status.</summary>
        public ts_DataOrderApprovalStatus CancelOrderStatus
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOrderApprovalStatus_C, ts_DataOrderApprovalStatus>(CancelOrderStatusId);

        public object ObjectStatus => OrderApprovalStatus;
        public ts_DataUser Group => null;
        /// <summary>Orders stay editable in every step: the table keeps no lock flag for order steps.</summary>
        public bool CanChangeData => true;
    }
}
