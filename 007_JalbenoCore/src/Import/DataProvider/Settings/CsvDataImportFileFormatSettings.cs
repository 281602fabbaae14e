/*
 * Holds CSV import options; the defaults are a header row, a semicolon separator, a double-quote
 * value delimiter and a row count of int.MaxValue.
 */
namespace Jalbeno.Core.Import.DataProvider.Settings;

public class CsvDataImportFileFormatSettings : DataImportFileFormatSettings
{
    public int StartAtRow { get; set; }

    public bool HasHeaderRow { get; set; } = true;

    public int RowCount { get; set; } = int.MaxValue;

    public char? ValueDelimiter { get; set; } = '\"';

    public char ValueSeparator { get; set; } = ';';

    public bool DeleteLeadingQuotes { get; set; }
}
