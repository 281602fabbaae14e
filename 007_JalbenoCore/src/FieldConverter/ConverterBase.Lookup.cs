using System.ComponentModel;
using System.IO;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter {
    public abstract partial class ConverterBase<T> {
        /// <summary>
        /// The value of a template field: the field name without the converter's prefix is looked up in the
        /// converter's fields, then in the sub-converters ("Prefix.Field"), the direct sub-converters and last
        /// in the converter's own InternalGetValue. False when none of them knows the field.
        /// </summary>
        public bool GetValue([Localizable(false)] string fieldName, out string fieldValue, string pattern, object parameters) {
            fieldName = FormatFieldName(fieldName);
            return GetValueByFields(fieldName, out fieldValue, pattern, parameters)
                   || GetValueBySubConverter(fieldName, out fieldValue, pattern, parameters)
                   || GetValueByDirectSubConverter(fieldName, out fieldValue, pattern, parameters)
                   || InternalGetValue(CurrentItem, fieldName, out fieldValue, pattern, parameters);
        }

        /// <summary>The image of a template field, looked up in the same order as <see cref="GetValue(string, out string, string, object)"/>.</summary>
        public bool GetImageStream([Localizable(false)] string fieldName, out Stream imageStream, string pattern, object parameters, IConverterContext converterContext) {
            fieldName = FormatFieldName(fieldName);
            return GetImageStreamByFields(fieldName, out imageStream, pattern, parameters, converterContext)
                   || GetImageStreamBySubConverter(fieldName, out imageStream, pattern, parameters, converterContext)
                   || GetImageStreamByDirectSubConverter(fieldName, out imageStream, pattern, parameters, converterContext)
                   || InternalGetImageStream(CurrentItem, fieldName, out imageStream, pattern, parameters, converterContext);
        }
    }
}
