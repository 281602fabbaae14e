using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Interfaces
{
    public static class FieldDataExtensions
    {
        /// <summary>The value with the field tokens it holds filled in from the converter's first record; the display text without a value or converter.</summary>
        public static string GetMergedText(this IFieldData fieldData, IConverter converter)
        {
            if (string.IsNullOrEmpty(fieldData.TextValue) || converter == null) return fieldData.DisplayText;
            converter.MoveNext();
            return converter.EvaluateString(fieldData.TextValue);
        }
    }
}
