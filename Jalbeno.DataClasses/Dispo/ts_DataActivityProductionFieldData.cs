/*
 * Maps one ActivityProductionFieldData row, a field value stored as text for an activity, and
 * exposes it through IProductionFieldData. The field type is looked up by id in the data cache.
 * The parsed value and the display text are derived from the text through FieldValue, using that
 * type.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The value of a production field for one activity (table ActivityProductionFieldData).</summary>
    [ts_Table("ActivityProductionFieldDataId", "ActivityProductionFieldData", "ActivityProductionFieldDatas")]
    public class ts_DataActivityProductionFieldData : ts_DataBase, IProductionFieldData
    {
        public int ActivityProductionFieldDataId => Get<int>("ActivityProductionFieldDataId");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int ProductionFieldTypeId { get => Get<int>("ProductionFieldTypeId"); set => Set("ProductionFieldTypeId", value); }
        public string TextValue { get => Get<string>("TextValue"); set => Set("TextValue", value); }
        /// <summary>
        /// Read as a loaded row on this row's connection, unlike the cache lookup used for the
        /// field type.
        /// </summary>
        public ts_DataActivity Activity => ts_evt.DataCache.GetLoadedRow<ts_DataActivity_C, ts_DataActivity>(Connection, ActivityId);

        public ts_DataProductionFieldTypes ProductionFieldType
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>(ProductionFieldTypeId);

        /// <summary>
        /// Null when no field type matches the id; otherwise a new wrapper is built on each access.
        /// </summary>
        public IFieldType FieldType => ProductionFieldType == null ? null : new FieldValue.RowFieldType(ProductionFieldType);
        /// <summary>
        /// Without a field type, the text is parsed as Text.
        /// </summary>
        public object DataValue => FieldValue.Parse(ProductionFieldType?.DataType ?? FieldDataType.Text, TextValue);
        public string DisplayText => FieldValue.Display(FieldType, TextValue);

        public override string ToString() => DisplayText;
    }
}
