using System;
using System.Globalization;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The value of a configurable field, kept as text (TextValue): numbers and dates in invariant form, flags as
    /// 1/0 or True/False, the choices of a multi lookup separated by ';'.
    /// </summary>
    internal static class FieldValue
    {
        public static object Parse(FieldDataType type, string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            var inv = CultureInfo.InvariantCulture;
            switch (type)
            {
                case FieldDataType.Int:
                    return int.TryParse(text, NumberStyles.Integer, inv, out var i) ? i : null;
                case FieldDataType.Double:
                    return double.TryParse(text, NumberStyles.Float, inv, out var d) ? d : null;
                case FieldDataType.Boolean:
                    return text == "1" || bool.TryParse(text, out var b) && b;
                case FieldDataType.Date:
                    return DateTime.TryParse(text, inv, DateTimeStyles.None, out var dt) ? dt : null;
                case FieldDataType.MultiLookUp:
                    return text.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                default:
                    return text;
            }
        }

        /// <summary>The text shown for a value: an option's output text, the choices of a multi lookup joined.</summary>
        public static string Display(IFieldType type, string text)
        {
            if (string.IsNullOrEmpty(text) || type == null) return text ?? string.Empty;
            switch (Parse(type.DataType, text))
            {
                case string[] values: return string.Join(", ", values);
                case DateTime date: return date.ToShortDateString();
                case bool flag: return flag.ToString();
                default:
                    if (type.DataType == FieldDataType.Option && type.FieldSettings is LookupOptionsFieldSettings options)
                        return options.LookupValues.FirstOrDefault(v => string.Equals(v.Value, text, StringComparison.OrdinalIgnoreCase))?.OutputText ?? text;
                    return text;
            }
        }

        /// <summary>A field type read from a row with the columns Name, Code, GroupName, Note, DataType and Settings (XML).</summary>
        public sealed class RowFieldType : IFieldType
        {
            private readonly ts_DataBase m_row;
            public RowFieldType(ts_DataBase row) { m_row = row; }
            private string S(string column) => m_row.GetValue(column) as string;
            public string Name => S("Name");
            public string Code => S("Code");
            public string GroupName => S("GroupName");
            public string Note => S("Note");
            public FieldDataType DataType => ts_DataBase.ConvertValue<FieldDataType>(m_row.GetValue("DataType"));
            public object FieldSettings => DataType == FieldDataType.Option && !string.IsNullOrEmpty(S("Settings"))
                ? Serialization.Deserialize(typeof(LookupOptionsFieldSettings), S("Settings")) : null;
        }
    }
}
