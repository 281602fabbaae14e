/*
 * Reads a JSON file as text in the settings' encoding and turns it into a DataTable with
 * Newtonsoft's DataTableConverter, which takes an array of objects as rows. When the file cannot
 * be read, the error goes to the log builder and the import is marked cancelled. The table takes
 * settings.TableName, or the file name when that is empty.
 */
namespace Jalbeno.Core.Import.DataProvider;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

public class JSONTableDataFileImporter : ITableDataFileImportProvider
{
    #region Public Methods and Operators

    public DataImportFileFormatSettings GetDefaultSettings(string file)
    {
        var result = new JsonDataImportFileFormatSettings();
        return result;
    }

    public DataImportFileFormatSettings GetSettingsFromDialog(string file)
    {
        return new JsonDataImportFileFormatSettings();
    }

    public DataTable? GetTable(string file, DataImportFileFormatSettings? settings, ref FileImportResult result,
        ref StringBuilder logBuilder)
    {
        if (settings == null)
        {
            settings = new JsonDataImportFileFormatSettings();
        }

        string? fileContents;
        try
        {
            fileContents = File.ReadAllText(file, settings.Encoding);
        }
        catch (Exception ex)
        {
            // Only the file read is guarded; exceptions thrown while deserializing reach the
            // caller.
            AppendExceptionLogText(logBuilder, ex);
            result.Cancelled = true;
            return null;
        }

        var dataTable = JsonConvert.DeserializeObject<DataTable>(fileContents,
            new DataTableConverter());
        // Null comes back when the text is the JSON literal null, and result is left untouched in
        // that case.
        if (dataTable == null)
        {
            return null;
        }

        // For example, orders.json with an empty TableName gives a table named orders.
        dataTable.TableName = string.IsNullOrEmpty(settings.TableName)
            ? Path.GetFileNameWithoutExtension(file)
            : settings.TableName;

        return dataTable;
    }

    public HashSet<string> SupportsFormats => new(StringComparer.OrdinalIgnoreCase)
    {
        "json"
    };

    public string Name => "JSON";

    public bool SupportsFormat(string extension)
    {
        return SupportsFormats.Contains(extension);
    }

    #endregion

    private static void AppendExceptionLogText(StringBuilder stringBuilder, Exception exception)
    {
        stringBuilder.AppendLine().AppendLine("=====").AppendLine(exception.GetType().Name.ToUpperInvariant())
            .AppendLine(exception.Message).AppendLine("-----").AppendLine(exception.StackTrace).AppendLine("=====");
    }
}
