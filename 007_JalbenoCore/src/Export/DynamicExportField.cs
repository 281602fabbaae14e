using System;
using System.Globalization;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Formats TValue through IFormattable, so each field's value honours the configured format and
    /// culture.
    /// </summary>
    public abstract class DynamicExportField<TData, TValue> : IExportField<TData>
        where TValue : IFormattable
    {
        private readonly Func<TData, TValue> m_function;

        public abstract string ExportFieldId { get; }

        public abstract string DisplayName { get; }

        protected DynamicExportField(Func<TData, TValue> function)
        {
            m_function = function;
        }

        /// <summary>
        /// Gets the string value for the given data, format and culture
        /// </summary>
        /// <param name="data">The data item</param>
        /// <param name="format">A number format string to use</param>
        /// <param name="culture">The culture to use</param>
        /// <returns>The value as a string</returns>
        public string GetValue(TData data, string format, CultureInfo culture)
        {
            // A null format uses the type's general format, for example 1234.5 with a comma as
            // decimal separator gives "1234,5".
            return m_function.Invoke(data).ToString(format, culture);
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
