/*
 * Holds the stored text value of one field for one resource and turns it into a typed value or a
 * display string. The field's type is looked up in the data cache by ResourceFieldTypeId, and its
 * data type decides the parsing.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The value of a resource field for a resource (table ResourceFieldData).</summary>
    [ts_Table("ResourceFieldDataId", "ResourceFieldData", "ResourceFieldDatas")]
    public class ts_DataResourceFieldData : ts_DataBase, IResourceFieldData
    {
        public int ResourceFieldDataId => Get<int>("ResourceFieldDataId");
        public int ResourceId { get => Get<int>("ResourceId"); set => Set("ResourceId", value); }
        public int ResourceFieldTypeId { get => Get<int>("ResourceFieldTypeId"); set => Set("ResourceFieldTypeId", value); }
        /// <summary>
        /// The value is always stored as text, whatever the field's data type.
        /// </summary>
        public string TextValue { get => Get<string>("TextValue"); set => Set("TextValue", value); }

        public ts_DataResource Resource => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResource_C, ts_DataResource>(ResourceId);
        public ts_DataResourceFieldType ResourceFieldType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceFieldType_C, ts_DataResourceFieldType>(ResourceFieldTypeId);
        /// <summary>
        /// The type row itself is returned, with no wrapper, and is null when it is not found.
        /// </summary>
        public IFieldType FieldType => ResourceFieldType;
        /// <summary>
        /// Parses as Text when the type or its data type is missing.
        /// </summary>
        public object DataValue => FieldValue.Parse(ResourceFieldType?.DataType ?? FieldDataType.Text, TextValue);
        /// <summary>
        /// Formatting follows the field type; the text is passed as it is.
        /// </summary>
        public string DisplayText => FieldValue.Display(FieldType, TextValue);

        /// <summary>
        /// Shows the same text as DisplayText.
        /// </summary>
        public override string ToString() => DisplayText;
    }
}
