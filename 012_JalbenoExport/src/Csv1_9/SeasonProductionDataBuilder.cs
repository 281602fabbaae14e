/*
 * Exports the links between seasons and productions to seasonproductions.csv, one row per
 * ts_DataProductionInSeason. Each row holds a SeasonId and a ProductionId plus last-modified
 * information. GetMetaData declares both ids as relations: to seasons.csv through
 * SeasonDataBuilder.FileName, and to productions.csv by a literal name.
 */
namespace Jalbeno.Export.Csv1_9;

using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>, ICsvMetaDataProvider
{
    /// <summary>
    /// Unlike the other builders, no IdentityColumnName is defined: the file has no single id
    /// column, and its rows are described only by the two id columns.
    /// </summary>
    public const string FileName = "seasonproductions.csv";

    protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
    {
        return
        [
            new Tuple<string, Func<ts_DataProductionInSeason, object>>(nameof(ts_DataProductionInSeason.SeasonId), season => season.SeasonId),
            new Tuple<string, Func<ts_DataProductionInSeason, object>>(nameof(ts_DataProductionInSeason.ProductionId), season => season.ProductionId),
            new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
            new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
        ];
    }

    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // The file's localized names are taken from ProductionInSeasonId, although that property
        // is not exported as a column; no DisplayFormat is set.
        CsvFile metaData = new()
        {
            Name = FileName,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(ps => ps.ProductionInSeasonId, cultures)
        };

        metaData.Columns = [
            new CsvColumn
            {
                // The relation's Column also uses nameof on this type, so renaming SeasonId here
                // changes both this header and the target column it names in seasons.csv.
                Name = nameof(ts_DataProductionInSeason.SeasonId),
                DataType = CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(a => a.SeasonId, cultures),
                Relations =
                [
                    new CsvRelation { CsvFile = SeasonDataBuilder.FileName, Column = nameof(ts_DataProductionInSeason.SeasonId) }
                ]
            },
            new CsvColumn
            {
                Name = nameof(ts_DataProductionInSeason.ProductionId),
                DataType = CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(a => a.ProductionId, cultures),
                Relations =
                [
                    new CsvRelation { CsvFile = "productions.csv", Column = nameof(ts_DataProductionInSeason.ProductionId) }
                ]
            },
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
        ];

        return metaData;
    }
}
