/*
 * Declares a provider that reads a data file into a DataTable according to
 * DataImportFileFormatSettings, and reports which formats it handles.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Import.DataProvider
{
    public interface ITableDataFileImportProvider
    {
        [CanBeNull]
        DataTable GetTable(string file, DataImportFileFormatSettings settings, ref FileImportResult result, ref StringBuilder logBuilder);

        /// <summary>
        /// The set of formats sits beside SupportsFormat(string extension), so callers can either
        /// list every format or test a single extension.
        /// </summary>
        HashSet<string> SupportsFormats { get; }

        string Name { get; }

        bool SupportsFormat(string extension);

        DataImportFileFormatSettings GetDefaultSettings(string file);
    }
}
