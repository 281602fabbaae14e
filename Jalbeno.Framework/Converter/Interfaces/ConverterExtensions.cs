/*
 * Shortcut overloads of IConverter calls that fill in default arguments: no pattern for GetValue,
 * and default filter options for field names.
 */
using System.Collections.Generic;

namespace Jalbeno.Framework.Converter.Interfaces
{
    public static class ConverterExtensions
    {
        public static bool GetValue(this IConverter converter, string fieldName, out string fieldValue)
        {
            return converter.GetValue(fieldName, out fieldValue, null);
        }

        /// <summary>All field names with their descriptions, child converters included.</summary>
        public static IDictionary<string, string> GetFieldNamesAndDescriptions(this IConverter converter)
        {
            // Fresh options mean a search depth of 1 with child converters included.
            return converter.GetFieldNamesAndDescriptions(new FieldNameFilterOptions());
        }
    }
}
