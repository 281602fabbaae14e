/*
 * Describes a configurable audition field. Its DataType, stored as a number, tells
 * ts_DataAuditionFieldData how to parse and show the values saved for it.
 */
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses
{
    /// <summary>A configurable audition field (table AuditionFieldTypes).</summary>
    [ts_Table("AuditionFieldTypeId", "AuditionFieldTypes", "AuditionFieldType")]
    public class ts_DataAuditionFieldType : ts_DataBase, IFieldType
    {
        public int AuditionFieldTypeId => Get<int>("AuditionFieldTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string GroupName { get => Get<string>("GroupName"); set => Set("GroupName", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>
        /// Set stores the enum as its number through ToDbValue, and Get turns it back through
        /// Enum.ToObject.
        /// </summary>
        public FieldDataType DataType { get => Get<FieldDataType>("DataType"); set => Set("DataType", value); }
        /// <summary>
        /// Only a column here; nothing in this class filters on it.
        /// </summary>
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }
        /// <summary>The field's settings as stored (serialized text).</summary>
        public object FieldSettings => Get<string>("Settings");

        public override string ToString() => Name;
    }
}
