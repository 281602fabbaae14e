/*
 * Factories that look up export fields by identifier or list all of them, with a generic variant
 * whose fields turn a typed data item into text.
 */
using System.Collections.Generic;

namespace Jalbeno.Core.Export
{
    public interface IExportFieldFactory
    {
        IExportField GetField(string id);
        IEnumerable<IExportField> GetAllFields();
    }

    public interface IExportFieldFactory<T>
    {
        IExportField<T> GetField(string id);
        IEnumerable<IExportField<T>> GetAllFields();
    }

    public interface IExportField<in T> : IExportField
    {
        /// <summary>
        /// Builds the field's text from data using the given format string and culture.
        /// </summary>
        string GetValue(T data, string format, System.Globalization.CultureInfo culture);
    }
}
