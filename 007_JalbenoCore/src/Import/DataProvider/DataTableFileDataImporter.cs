/*
 * Chooses a table-data provider by file extension from all registered ITableDataFileImportProvider
 * instances and hands it the work of reading files and supplying default settings. Extensions may
 * come with or without a leading dot. Providers are asked with the dot removed, and the first one
 * in resolution order that accepts the extension wins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Import.DataProvider;

public class DataTableFileDataImporter
{
    private readonly IList<ITableDataFileImportProvider> m_provider;

    public DataTableFileDataImporter()
    {
        // Providers are resolved once per instance, so providers registered after construction are
        // not seen.
        this.m_provider = Dependency.ResolveAll<ITableDataFileImportProvider>().ToList();
    }

    [CanBeNull]
    public ITableDataFileImportProvider GetProvider(string extension)
    {
        return this.m_provider.FirstOrDefault(n => n.SupportsFormat(this.GetExtensionWithOutDot(extension)));
    }

    string GetExtensionWithOutDot(string extension)
    {
        if (extension.StartsWith("."))
        {
            // '.csv' becomes 'csv'; only one leading dot is removed.
            return extension.Substring(1, extension.Length - 1);
        }

        return extension;
    }


    [CanBeNull]
    public DataTable GetTable(string file, DataImportFileFormatSettings settings, ref FileImportResult result, ref StringBuilder logBuilde)
    {
        string extension = Path.GetExtension(file);
        // Failures are reported through the log and the Cancelled flag rather than by exceptions.
        if (string.IsNullOrEmpty(extension))
        {
            logBuilde.AppendLine($"Für {file} konnte kein Dateiformat ermittelt werden!");
            result.Cancelled = true;
            return null;
        }

        ITableDataFileImportProvider provider = GetProvider(extension);
        if (provider == null)
        {
            logBuilde.AppendLine($"Kein Datenprovider für das Format {extension} registriert!");
            result.Cancelled = true;
            return null;
        }

        return provider.GetTable(file, settings, ref result, ref logBuilde);
    }

    public DataImportFileFormatSettings GetSettings(string file)
    {
        string extension = Path.GetExtension(file);
        // Unlike GetTable, a missing extension throws here, while an unknown extension returns
        // null.
        if (string.IsNullOrEmpty(extension))
        {
            throw new ApplicationException(file + " not supported");
        }

        ITableDataFileImportProvider fileProvider = GetProvider(extension);
        if (fileProvider == null)
        {
            return null;
        }
        return fileProvider.GetDefaultSettings(file);

    }

    public bool SupportsFormat(string extension)
    {
        extension = GetExtensionWithOutDot(extension);
        // Uses the same dot handling as GetProvider.
        return m_provider.Any(n => n.SupportsFormat(extension));
    }

}
