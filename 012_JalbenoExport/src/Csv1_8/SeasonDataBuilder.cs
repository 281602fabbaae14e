/*
 * Turns ts_DataSeason records into CSV column values: the id, the name with line breaks converted,
 * the modifying user's name, and the start, end and last-modified times, each formatted by
 * GetInvariantLongDate.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8;

public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>
{
    protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
    {
        // The End column reads the Ende property, and the modification columns' lambda parameter
        // is named production although it holds a season.
        return new Tuple<string, Func<ts_DataSeason, object>>[]
        {
            new("SeasonId", season => season.SeasonId),
            new("Name", season => ExportHelper.ConvertLineBreaks(season.Name)),
            new("Start", season => ExportHelper.GetInvariantLongDate(season.Start)),
            new("End", season => ExportHelper.GetInvariantLongDate(season.Ende)),
            new("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
            new("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
        };
    }
}
