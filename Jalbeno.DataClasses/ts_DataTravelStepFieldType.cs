/*
 * Row of a configurable field that travel steps can carry, giving its name, code, group, data type
 * and stored settings through IFieldType.
 */
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses
{
    /// <summary>A configurable travel step field (table TravelStepFieldTypes).</summary>
    [ts_Table("TravelStepFieldTypeId", "TravelStepFieldTypes", "TravelStepFieldType")]
    public class ts_DataTravelStepFieldType : ts_DataBase, IFieldType
    {
        public int TravelStepFieldTypeId => Get<int>("TravelStepFieldTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public string GroupName { get => Get<string>("GroupName"); set => Set("GroupName", value); }
        /// <summary>
        /// ts_DataTravelStepFieldData parses and displays its stored text by this type, and assumes
        /// Text when the field type is not found.
        /// </summary>
        public FieldDataType DataType { get => Get<FieldDataType>("DataType"); set => Set("DataType", value); }
        /// <summary>The field's settings as stored (XML).</summary>
        public object FieldSettings => Get<string>("Settings");

        public override string ToString() => Name;
    }
}
