/*
 * Holds the stored text value of one field for one production and turns it into a typed value, a
 * display string or merged text. The value is always kept as text in TextValue. The field's type
 * is looked up in the data cache by ProductionFieldTypeId, and its data type decides how that text
 * is parsed and shown.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The value of a production field for a production (table ProductionFieldData).</summary>
    [ts_Table("ProductionFieldDataId", "ProductionFieldData", "ProductionFieldDatas")]
    public class ts_DataProductionFieldData : ts_DataBase, IProductionFieldData
    {
        public int ProductionFieldDataId => Get<int>("ProductionFieldDataId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int ProductionFieldTypeId { get => Get<int>("ProductionFieldTypeId"); set => Set("ProductionFieldTypeId", value); }
        public string TextValue { get => Get<string>("TextValue"); set => Set("TextValue", value); }
        /// <summary>
        /// Assigning null sets ProductionId to 0.
        /// </summary>
        public ts_DataProduction Production { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId); set => ProductionId = value?.ProductionId ?? 0; }

        public ts_DataProductionFieldTypes ProductionFieldType { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>(ProductionFieldTypeId); set => ProductionFieldTypeId = value?.ProductionFieldTypeId ?? 0; }

        /// <summary>
        /// Null when the field type is not found. Otherwise each read wraps the row in a new
        /// RowFieldType.
        /// </summary>
        public IFieldType FieldType => ProductionFieldType == null ? null : new FieldValue.RowFieldType(ProductionFieldType);
        /// <summary>
        /// Parses as Text when the field type or its data type is missing.
        /// </summary>
        public object DataValue => FieldValue.Parse(ProductionFieldType?.DataType ?? FieldDataType.Text, TextValue);
        public string DisplayText => FieldValue.Display(FieldType, TextValue);

        public override string ToString() => DisplayText;

        /// <summary>The value with the field tokens it holds filled in from the converter's first record.</summary>
        public string GetMergedText(Jalbeno.Framework.Converter.Interfaces.IConverter converter)
        {
            // Empty text or no converter returns the display text and leaves the converter where
            // it is.
            if (string.IsNullOrEmpty(TextValue) || converter == null) return DisplayText;
            // The converter is moved on before evaluating, so each call changes its position.
            converter.MoveNext();
            return converter.EvaluateString(TextValue);
        }
    }
}
