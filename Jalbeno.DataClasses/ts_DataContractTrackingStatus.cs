/*
 * Wraps one step of a contract tracking flowsheet as typed properties over its row. Each property
 * reads and writes its column by name through the base class's Get and Set, and only the key has
 * no setter.
 */
namespace Jalbeno.DataClasses
{
    /// <summary>A step (status) of a contract tracking flowsheet (table ContractTrackingWorkflows).</summary>
    [ts_Table("ContractTrackingWorkflowId", "ContractTrackingWorkflows", "ContractTrackingWorkflow")]
    public class ts_DataContractTrackingStatus : ts_DataBase
    {
        /// <summary>
        /// The key sits in the column ContractTrackingWorkflowId, which ts_DataPersContractTracking
        /// maps to its ContractTrackingStatusId and resolves through this class.
        /// </summary>
        public int ContractTrackingWorkflowId => Get<int>("ContractTrackingWorkflowId");
        public int ContractTrackingFlowsheetId { get => Get<int>("ContractTrackingFlowsheetId"); set => Set("ContractTrackingFlowsheetId", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string NameShort { get => Get<string>("NameShort"); set => Set("NameShort", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }

        public override string ToString() => Name;
    }
}
