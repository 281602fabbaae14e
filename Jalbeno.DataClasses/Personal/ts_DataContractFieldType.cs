/*
 * Describes a configurable contract field: its name, code, note, group, sort order, data type and
 * stored settings. It implements IFieldType, and ts_DataContractField hands it to
 * FieldValue.Display to format the values stored for it.
 */
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A configurable contract field (table ContractFieldTypes).</summary>
    [ts_Table("ContractFieldTypeId", "ContractFieldTypes", "ContractFieldType")]
    public class ts_DataContractFieldType : ts_DataBase, IFieldType
    {
        public int ContractFieldTypeId => Get<int>("ContractFieldTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public string GroupName { get => Get<string>("GroupName"); set => Set("GroupName", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        /// <summary>
        /// Chooses how ts_DataContractField.DataValue parses the stored text.
        /// </summary>
        public FieldDataType DataType { get => Get<FieldDataType>("DataType"); set => Set("DataType", value); }
        /// <summary>The field's settings as stored (XML).</summary>
        public object FieldSettings => Get<string>("Settings");

        public override string ToString() => Name;
    }
}
