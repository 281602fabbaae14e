/*
 * Maps one stored field value of a resource object and reads its text through the field type found
 * in the data cache. The resource object's FieldData keys these rows by field type id, and its
 * fields description lets them override the resource's own values.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The value of a resource field for one resource object (table ResourceObjectFieldData; the field is a resource field type).</summary>
    [ts_Table("ResourceObjectFieldDataId", "ResourceObjectFieldData", "ResourceObjectFieldDatas")]
    public class ts_DataResourceObjectFieldData : ts_DataBase, IResourceFieldData
    {
        public int ResourceObjectFieldDataId => Get<int>("ResourceObjectFieldDataId");
        public int ResourceObjectId { get => Get<int>("ResourceObjectId"); set => Set("ResourceObjectId", value); }
        /// <summary>
        /// The property name differs from its column: it reads and writes ResourceObjectFieldId,
        /// which holds the field type's id.
        /// </summary>
        public int ResourceFieldTypeId { get => Get<int>("ResourceObjectFieldId"); set => Set("ResourceObjectFieldId", value); }
        public string TextValue { get => Get<string>("Value"); set => Set("Value", value); }

        /// <summary>The resource object the value belongs to.</summary>
        public ts_DataResourceObject Resource => ts_evt.DataCache.GetLoadedRow<ts_DataResourceObject_C, ts_DataResourceObject>(Connection, ResourceObjectId);
        public ts_DataResourceFieldType ResourceFieldType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceFieldType_C, ts_DataResourceFieldType>(ResourceFieldTypeId);
        public IFieldType FieldType => ResourceFieldType;
        /// <summary>
        /// Parses the stored text by the field type's data type, and treats it as text when the
        /// field type is not found.
        /// </summary>
        public object DataValue => FieldValue.Parse(ResourceFieldType?.DataType ?? FieldDataType.Text, TextValue);
        public string DisplayText => FieldValue.Display(FieldType, TextValue);

        public override string ToString() => DisplayText;
    }
}
