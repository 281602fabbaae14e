/*
 * Exports seasons to seasons.csv together with a column description. Each row carries the id, the
 * name with line breaks converted, and the Start and Ende dates written as invariant long dates,
 * followed by the last-modified pair. GetMetaData describes the same six columns.
 */
namespace Jalbeno.Export.Csv1_9;

using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>, ICsvMetaDataProvider
{
    public const string FileName = "seasons.csv";
    /// <summary>
    /// SeasonProductionDataBuilder's SeasonId relation names this file via FileName. Its Column is
    /// that builder's own nameof SeasonId, which equals this constant only while both properties
    /// are named SeasonId.
    /// </summary>
    public const string IdentityColumnName = nameof(ts_DataSeason.SeasonId);

    protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
    {
        return
        [
            new Tuple<string, Func<ts_DataSeason, object>>(IdentityColumnName, season => season.SeasonId),
            new Tuple<string, Func<ts_DataSeason, object>>(nameof(ts_DataSeason.Name), season => ExportHelper.ConvertLineBreaks(season.Name)),
            new Tuple<string, Func<ts_DataSeason, object>>(nameof(ts_DataSeason.Start), season => ExportHelper.GetInvariantLongDate(season.Start)),
            new Tuple<string, Func<ts_DataSeason, object>>("End", season => ExportHelper.GetInvariantLongDate(season.Ende)),
            new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
            new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
        ];
    }

    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        CsvFile metadata = new()
        {
            Name = FileName,
            DisplayFormat = nameof(ts_DataSeason.Name),
            LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeason_C), cultures)
        };

        // The date columns use CreateDateCsvColumn with the same header names as the row data;
        // Ende is published as End, a literal that stays fixed if the property is renamed.
        metadata.Columns = [
            new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
            new CsvColumn { Name = nameof(ts_DataSeason.Name), DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeason>(s => s.Name, cultures) },
            ExportHelper.CreateDateCsvColumn<ts_DataSeason>(nameof(ts_DataSeason.Start), s => s.Start, cultures),
            ExportHelper.CreateDateCsvColumn<ts_DataSeason>("End", s => s.Ende, cultures),
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
        ];

        return metadata;
    }
}
