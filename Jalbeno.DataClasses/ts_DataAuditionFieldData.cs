/*
 * Holds one stored text value of an audition field. It turns that value into a typed value,
 * display text or merged text by way of its field type, which it finds in the data cache by
 * AuditionFieldTypeId.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.DataClasses
{
    /// <summary>The value of an audition field for an audition (table AuditionFieldData).</summary>
    [ts_Table("AuditionFieldDataId", "AuditionFieldData", "AuditionFieldDatas")]
    public class ts_DataAuditionFieldData : ts_DataBase, IAuditionFieldData
    {
        public int AuditionFieldDataId => Get<int>("AuditionFieldDataId");
        public int AuditionId { get => Get<int>("AuditionId"); set => Set("AuditionId", value); }
        public int AuditionFieldTypeId { get => Get<int>("AuditionFieldTypeId"); set => Set("AuditionFieldTypeId", value); }
        public string TextValue { get => Get<string>("TextValue"); set => Set("TextValue", value); }

        public ts_DataAudition Audition => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAudition_C, ts_DataAudition>(AuditionId);
        public ts_DataAuditionFieldType AuditionFieldType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAuditionFieldType_C, ts_DataAuditionFieldType>(AuditionFieldTypeId);
        public IFieldType FieldType => AuditionFieldType;
        /// <summary>
        /// The field type's DataType decides how the text is parsed. When the field type is null,
        /// the text is parsed as Text.
        /// </summary>
        public object DataValue => FieldValue.Parse(AuditionFieldType?.DataType ?? FieldDataType.Text, TextValue);
        public string DisplayText => FieldValue.Display(FieldType, TextValue);

        /// <summary>The value with the field tokens it holds filled in from the converter's first record.</summary>
        public string GetMergedText(IConverter converter)
        {
            // With no text or no converter, the display text is returned instead, so a missing
            // converter still shows the value.
            if (string.IsNullOrEmpty(TextValue) || converter == null) return DisplayText;
            // Moves the converter onto its first record. Then the raw TextValue, not the display
            // text, is evaluated for tokens.
            converter.MoveNext();
            return converter.EvaluateString(TextValue);
        }

        public override string ToString() => DisplayText;
    }
}
