/*
 * Maps a row of ContractDateConfirmations: the confirmation it belongs to, the listed contract
 * date, and whether the entry cancels that date rather than confirms it.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A contract date listed in a contract document, as confirmed or as cancelled (table ContractDateConfirmations).</summary>
    [ts_Table("ContractDateConfirmationId", "ContractDateConfirmations", "ContractDateConfirmation")]
    public class ts_DataContractDateConfirmation : ts_DataBase
    {
        /// <summary>
        /// Read-only here: the key column has no setter.
        /// </summary>
        public int ContractDateConfirmationId => Get<int>("ContractDateConfirmationId");
        public int ContractConfirmationId { get => Get<int>("ContractConfirmationId"); set => Set("ContractConfirmationId", value); }
        public int ContractDateId { get => Get<int>("ContractDateId"); set => Set("ContractDateId", value); }
        public bool IsCancellation { get => Get<bool>("IsCancellation"); set => Set("IsCancellation", value); }

        /// <summary>
        /// Not held in a field, so each read asks ts_evt.DataCache again with this row's Connection
        /// and the current ContractDateId.
        /// </summary>
        public ts_DataContractDate ContractDate => ts_evt.DataCache.GetLoadedRow<ts_DataContractDate_C, ts_DataContractDate>(Connection, ContractDateId);
    }
}
