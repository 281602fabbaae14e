/*
 * A workflow step ties a contract approval status and a user group to one validation type, and
 * exposes them through the IValidationStatus members ObjectStatus, Group and CanChangeData.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A step of a contract approval workflow (table PersContractValidationStatuses): the contract status, the
    /// user group that may set it, and whether contracts in it may still be changed.</summary>
    [ts_Table("PersContractValidationStatusId", "PersContractValidationStatuses", "PersContractValidationStatus")]
    public class ts_DataPersContractValidationStatus : ts_DataBase, IValidationStatus
    {
        public int PersContractValidationStatusId => Get<int>("PersContractValidationStatusId");
        public int PersContractValidationTypeId { get => Get<int>("PersContractValidationTypeId"); set => Set("PersContractValidationTypeId", value); }
        /// <summary>
        /// Position of the step in its workflow; ts_DataPersContractValidationType orders its steps
        /// ascending by this value.
        /// </summary>
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public int PersContractStatusId { get => Get<int>("PersContractStatusId"); set => Set("PersContractStatusId", value); }
        /// <summary>
        /// Group reads this key as a ts_DataUser row, so it must be a key of that table.
        /// </summary>
        public int UserGroupId { get => Get<int>("UserGroupId"); set => Set("UserGroupId", value); }
        public bool CanChangeContractData { get => Get<bool>("CanChangeContractData"); set => Set("CanChangeContractData", value); }

        public ts_DataContractApprovalStatus PersContractStatus
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContractApprovalStatus_C, ts_DataContractApprovalStatus>(PersContractStatusId);

        /// <summary>
        /// The interface sees the approval status only as an object.
        /// </summary>
        public object ObjectStatus => PersContractStatus;
        public ts_DataUser Group => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(UserGroupId);
        public bool CanChangeData => CanChangeContractData;
    }
}
