/*
 * Row linking a contract type to one contract field type, whose own row is looked up through the
 * shared data cache by its id.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A contract field offered for contracts of a contract type (table ContractTypesContractFieldTypes).</summary>
    [ts_Table("ContractTypeContractFieldTypeId", "ContractTypesContractFieldTypes", "ContractTypesContractFieldType")]
    public class ts_DataContractTypeFieldType : ts_DataBase
    {
        public int ContractTypeContractFieldTypeId => Get<int>("ContractTypeContractFieldTypeId");
        public int ContractTypeId { get => Get<int>("ContractTypeId"); set => Set("ContractTypeId", value); }
        /// <summary>
        /// Key of the offered field; ContractFieldType below resolves it anew on each access.
        /// </summary>
        public int ContractFieldTypeId { get => Get<int>("ContractFieldTypeId"); set => Set("ContractFieldTypeId", value); }
        /// <summary>
        /// The setter takes a byte, so callers holding a wider number must cast it.
        /// </summary>
        public byte ShowOnPage { get => Get<byte>("ShowOnPage"); set => Set("ShowOnPage", value); }

        public ts_DataContractFieldType ContractFieldType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContractFieldType_C, ts_DataContractFieldType>(ContractFieldTypeId);
    }
}
