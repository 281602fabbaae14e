/*
 * Stores one person's value for one configurable person field as text, and reads it typed or for
 * display by way of the field's data type, which is looked up in the data cache by PersonFieldId.
 * DataValue parses TextValue on read and writes it back as culture-independent text.
 */
using System;
using System.Globalization;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The value of a person field for a person (table PersonFieldData).</summary>
    [ts_Table("PersonFieldDataId", "PersonFieldData", "PersonFieldDatas")]
    public class ts_DataPersonFieldData : ts_DataBase
    {
        public int PersonFieldDataId => Get<int>("PersonFieldDataId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int PersonFieldId { get => Get<int>("PersonFieldId"); set => Set("PersonFieldId", value); }
        public string TextValue { get => Get<string>("TextValue"); set => Set("TextValue", value); }

        /// <summary>The field (category) the value belongs to.</summary>
        public ts_DataPersonField PersDataCategory => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPersonField_C, ts_DataPersonField>(PersonFieldId);
        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);

        /// <summary>The value typed by the field's data type; set, it is kept as text in invariant form.</summary>
        public object DataValue
        {
            // If the field is not in the cache, the text is parsed as plain Text.
            get => FieldValue.Parse(PersDataCategory?.DataType ?? FieldDataType.Text, TextValue);
            // String arrays are joined with ";", dates keep only the yyyy-MM-dd part, and numbers
            // use the invariant culture, so 1.5 is stored as "1.5" in any user culture.
            set => TextValue = value switch
            {
                null => null,
                string[] values => string.Join(";", values),
                DateTime date => date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
                _ => value.ToString(),
            };
        }

        /// <summary>
        /// If the field is not in the cache, null is passed as the field type.
        /// </summary>
        public string DisplayText => FieldValue.Display(PersDataCategory == null ? null : new FieldValue.RowFieldType(PersDataCategory), TextValue);

        public override string ToString() => DisplayText;
    }
}
