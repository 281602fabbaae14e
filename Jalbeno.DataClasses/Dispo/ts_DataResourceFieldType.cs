using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A configurable resource field (table ResourceFieldTypes).</summary>
    [ts_Table("ResourceFieldTypeId", "ResourceFieldTypes", "ResourceFieldType")]
    public class ts_DataResourceFieldType : ts_DataBase, IFieldType
    {
        /// <summary>Where a field's value is kept (IsVisibleInOn).</summary>
        public enum ResourceFieldVisibility : byte
        {
            /// <summary>Kept on each resource object; the resource's value stands in where the object has none.</summary>
            OnlyOwnResourceObject = 1,
        }

        public int ResourceFieldTypeId => Get<int>("ResourceFieldTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string GroupName { get => Get<string>("GroupName"); set => Set("GroupName", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public FieldDataType DataType { get => Get<FieldDataType>("DataType"); set => Set("DataType", value); }
        public ResourceFieldVisibility IsVisibleInOn { get => Get<ResourceFieldVisibility>("IsVisibleInOn"); set => Set("IsVisibleInOn", (byte)value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public object FieldSettings => Get<string>("Settings");

        public override string ToString() => Name;
    }
}
