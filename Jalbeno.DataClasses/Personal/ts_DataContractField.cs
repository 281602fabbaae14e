/*
 * Maps the stored value of a configurable contract field for one contract. The value is kept as
 * text. FieldValue reads it back according to the data type of the field's
 * ts_DataContractFieldType, falling back to Text when the type is not found.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The value of a contract field for a contract (table ContractFields).</summary>
    [ts_Table("ContractFieldId", "ContractFields", "ContractField")]
    public class ts_DataContractField : ts_DataBase
    {
        public int ContractFieldId => Get<int>("ContractFieldId");
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public int ContractFieldTypeId { get => Get<int>("ContractFieldTypeId"); set => Set("ContractFieldTypeId", value); }
        /// <summary>
        /// Holds every value as text, whatever the field's data type; DataValue and DisplayText
        /// convert it.
        /// </summary>
        public string TextValue { get => Get<string>("TextValue"); set => Set("TextValue", value); }

        public ts_DataContract Contract => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContract_C, ts_DataContract>(ContractId);

        public ts_DataContractFieldType ContractFieldType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContractFieldType_C, ts_DataContractFieldType>(ContractFieldTypeId);

        /// <summary>The value typed by the field's data type, and as display text.</summary>
        public object DataValue => FieldValue.Parse(ContractFieldType?.DataType ?? FieldDataType.Text, TextValue);
        /// <summary>
        /// Passes the field type as looked up, null included, so FieldValue.Display has to cope
        /// with a missing type.
        /// </summary>
        public string DisplayText => FieldValue.Display(ContractFieldType, TextValue);
    }
}
