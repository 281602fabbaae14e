using System;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses
{
    /// <summary>A tracking entry of a contract document: the status it reached, when, and by when the next step is due (table ContractTrackings).</summary>
    [ts_Table("ContractTrackingId", "ContractTrackings", "ContractTracking")]
    public class ts_DataPersContractTracking : ts_DataBase
    {
        public int ContractTrackingId => Get<int>("ContractTrackingId");
        public int ContractConfirmationId { get => Get<int>("ContractConfirmationId"); set => Set("ContractConfirmationId", value); }
        public int? ContractTrackingStatusId { get => Get<int?>("ContractTrackingWorkflowId"); set => Set("ContractTrackingWorkflowId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public DateTime? DeadlineDate { get => Get<DateTime?>("DeadlineDate"); set => Set("DeadlineDate", value); }
        /// <summary>When the status was reached (the entry's creation when not given).</summary>
        public DateTime? TrackingDate { get => Get<DateTime?>("TrackingDate") ?? (IsNew ? null : Created); set => Set("TrackingDate", value); }

        public ts_DataContractTrackingStatus ContractTrackingStatus => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContractTrackingStatus_C, ts_DataContractTrackingStatus>(ContractTrackingStatusId);
    }
}
