/*
 * Maps one ContractConfirmations row: a document of a contract sent to a person address, with its
 * kind, validity and number. The contract and addressee come from ts_evt.DataCache by the stored
 * ids. Date confirmations and tracking entries are read through new collection objects on each
 * access. An unsaved row gets empty lists instead. LastTrackingItem depends on the order
 * ContractTrackings sorts into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A document sent for a contract (the contract itself, a confirmation of dates, ...) to an address, with its dates and tracking (table ContractConfirmations).</summary>
    [ts_Table("ContractConfirmationId", "ContractConfirmations", "ContractConfirmation")]
    public class ts_DataContractConfirmation : ts_DataBase
    {
        /// <summary>
        /// The numbers are the values stored in DocumentTypeId, so they must stay unchanged.
        /// </summary>
        public enum ts_DocumentType
        {
            Contract = 0,
            Confirmation = 1,
            Cancellation = 2,
            Amendment = 3,
        }

        /// <summary>
        /// The numbers are the values stored in ValidityStatus.
        /// </summary>
        public enum ts_ValidityStatus
        {
            Valid = 0,
            Replaced = 1,
            Invalid = 2,
        }

        public int ContractConfirmationId => Get<int>("ContractConfirmationId");
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public string Subject { get => Get<string>("Subject"); set => Set("Subject", value); }
        public string Summary { get => Get<string>("Summary"); set => Set("Summary", value); }
        public int PersAdresseId { get => Get<int>("PersAdresseId"); set => Set("PersAdresseId", value); }
        public ts_DocumentType DocumentType { get => Get<ts_DocumentType>("DocumentTypeId"); set => Set("DocumentTypeId", value); }
        public ts_ValidityStatus ValidityStatus { get => Get<ts_ValidityStatus>("ValidityStatus"); set => Set("ValidityStatus", value); }
        public string DocumentNo { get => Get<string>("DocumentNo"); set => Set("DocumentNo", value); }
        /// <summary>When the document was made (its row's creation); MinValue while unsaved.</summary>
        public DateTime CreateAt => IsNew ? DateTime.MinValue : Created;

        public ts_DataContract Contract => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContract_C, ts_DataContract>(ContractId);
        /// <summary>
        /// Looks the address up with the row's own Connection, without the ts_evt.aktConnection
        /// fallback used by the lists below.
        /// </summary>
        public ts_DataPersonAddress Addressee => ts_evt.DataCache.GetLoadedRow<ts_DataPersonAddress_C, ts_DataPersonAddress>(Connection, PersAdresseId);

        /// <summary>
        /// A new list is built on every read, with Connection or, when that is null,
        /// ts_evt.aktConnection.
        /// </summary>
        public IList<ts_DataContractDateConfirmation> ContractDateConfirmations => IsNew ? new List<ts_DataContractDateConfirmation>()
            : new ts_DataContractDateConfirmation_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The document's tracking entries, oldest first.</summary>
        public IList<ts_DataPersContractTracking> ContractTrackings => IsNew ? new List<ts_DataPersContractTracking>()
            : new ts_DataPersContractTracking_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.TrackingDate ?? DateTime.MinValue).ThenBy(n => n.ContractTrackingId).ToList();

        /// <summary>
        /// Takes the last entry of ContractTrackings' order, which is null for no entries. Missing
        /// dates sort first as MinValue, and equal dates go by id. For example, id 7 dated 1 March,
        /// id 9 undated and id 5 dated 1 March sort as 9, 5, 7, so 7 is returned.
        /// </summary>
        public ts_DataPersContractTracking LastTrackingItem => ContractTrackings.LastOrDefault();

        /// <summary>
        /// Shows the document by its Subject.
        /// </summary>
        public override string ToString() => Subject;
    }
}
