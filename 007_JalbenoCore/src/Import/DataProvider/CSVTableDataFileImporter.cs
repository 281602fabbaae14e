using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Jalbeno.Core.Import.DataProvider.Settings;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Csv;

namespace Jalbeno.Core.Import.DataProvider;

public class CSVTableDataFileImporter : ITableDataFileImportProvider
{
    CsvDataImportFileFormatSettings m_settings;

    public DataImportFileFormatSettings GetDefaultSettings(string file)
    {
        return new CsvDataImportFileFormatSettings();
    }

    /// <summary>
    /// Column count of the first record or the header. Every later record must match it.
    /// </summary>
    int colCount;

    public DataTable GetTable(string file, DataImportFileFormatSettings settings, ref FileImportResult result, ref StringBuilder logBuilder)
    {
        // Null settings fall back to defaults. A settings object of another type throws on the
        // cast.
        settings ??= new CsvDataImportFileFormatSettings();
        m_settings = (CsvDataImportFileFormatSettings)settings;
        DataTable td = new DataTable(string.IsNullOrEmpty(m_settings.TableName)
            ? Path.GetFileNameWithoutExtension(file)
            : m_settings.TableName);

        // The reader and stream are never disposed here, so the file stays open until
        // finalisation.
        CsvReader csvReader = new CsvReader(new StreamReader(file, m_settings.Encoding));
        csvReader.ValueDelimiter = m_settings.ValueDelimiter;
        csvReader.ValueSeparator = m_settings.ValueSeparator;

        if (m_settings.HasHeaderRow)
        {
            csvReader.ReadHeaderRecord();
            HeaderRecord headerRecord = csvReader.HeaderRecord;
            colCount = headerRecord.Count;

            foreach (string str in headerRecord)
            {
                td.Columns.Add(str);
            }
        }
        else if (csvReader.HasMoreRecords)
        {
            int columnIndex = 0;
            DataRecord record = csvReader.ReadDataRecord();
            colCount = record.Count;
            foreach (string value in record)
            {
                td.Columns.Add($"col{columnIndex}");
                columnIndex++;
            }

            AddNewRecordToTable(td, record);
        }

        while (csvReader.HasMoreRecords)
        {
            DataRecord record = csvReader.ReadDataRecord();
            // Records with a differing field count are skipped and counted, not truncated or
            // padded.
            if (record.Count != colCount)
            {
                logBuilder.AppendLine(Resources.DataImporter_ImportLogPhrase_InvalidRecordValuesCount);
                result.NumSkipped++;
                continue;
            }
            AddNewRecordToTable(td, record);
        }

        return td;
    }

    private void AddNewRecordToTable(DataTable td, DataRecord record)
    {
        DataRow row = td.NewRow();
        for(int i = 0; i < record.Count; i++)
        {
            string value = record[i];
            row[i] = value;
        }

        td.Rows.Add(row);
    }

    /// <summary>
    /// Extensions are expected without a leading dot. A new set is built on every access.
    /// </summary>
    public HashSet<string> SupportsFormats => new(StringComparer.OrdinalIgnoreCase) { "csv" };

    public string Name => "CSV";

    public bool SupportsFormat(string extension)
    {
        return SupportsFormats.Contains(extension);
    }
}
